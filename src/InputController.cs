using UnityEngine;

public class InputController
{
	internal static bool UserButtonPressedContinous{
		get{
			bool retVar = false;
			retVar = Input.GetMouseButton (0);

			return retVar;
		}
	}
	internal static bool UserButtonPressedUp{
		get{
			bool retVar = false;
			retVar = Input.GetMouseButtonUp (0);

			return retVar;
		}
	}
	internal static bool UserButtonPressedDown{
		get{
			bool retVar = false;
			retVar = Input.GetMouseButtonDown (0);

			return retVar;
		}
	}
}
