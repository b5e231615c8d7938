// Stand-in for SimpleJSON, the Google Mobile Ads API and MarchingBytes (not their code): src only names each in a using line.
// A namespace with no types does not exist in metadata, so each holds one empty internal type to make it exist.
namespace SimpleJSON
{
	internal static class NamespacePlaceholder
	{
	}
}

namespace GoogleMobileAds.Api
{
	internal static class NamespacePlaceholder
	{
	}
}

namespace MarchingBytes
{
	internal static class NamespacePlaceholder
	{
	}
}
