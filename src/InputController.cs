/*
 * Exposes the primary mouse button as three static reads: held, released this frame, pressed this
 * frame.
 */
using UnityEngine;

public class InputController
{
	internal static bool UserButtonPressedContinous{
		get{
			return Input.GetMouseButton (0);
		}
	}
	internal static bool UserButtonPressedUp{
		get{
			return Input.GetMouseButtonUp (0);
		}
	}
	internal static bool UserButtonPressedDown{
		get{
			return Input.GetMouseButtonDown (0);
		}
	}
}
