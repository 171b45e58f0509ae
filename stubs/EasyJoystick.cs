// Small working replacement of the EasyJoystick touch joystick package, which is not here: the
// mouse stands for the touch. A drag that starts within the radius of the joystick's screen
// position moves it, and its events go to every subscriber.
using System;

namespace UnityEngine
{
	public class MovingJoystick {
		public string joystickName;
		public Vector2 joystickAxis;
	}

	public class EasyJoystick : MonoBehaviour {
		public static event Action<MovingJoystick> On_JoystickMove;
		public static event Action<MovingJoystick> On_JoystickMoveEnd;

		public string joystickName;
		public float radius = 50f;
		bool dragging;

		void Update () {
			Vector3 offset = (Input.mousePosition - transform.position) / radius;
			if (Input.GetMouseButtonDown(0) && offset.x * offset.x + offset.y * offset.y <= 1)
				dragging = true;
			if (dragging && Input.GetMouseButton(0)) {
				Vector2 axis = new Vector2(Math.Clamp(offset.x, -1f, 1f), Math.Clamp(offset.y, -1f, 1f));
				On_JoystickMove?.Invoke(new MovingJoystick { joystickName = joystickName, joystickAxis = axis });
			} else if (dragging) {
				dragging = false;
				On_JoystickMoveEnd?.Invoke(new MovingJoystick { joystickName = joystickName });
			}
		}
	}
}
