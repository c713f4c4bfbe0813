/*
 * Zooms the assigned camera with a two-finger pinch each frame. The change in distance between the
 * two touches since the previous frame is scaled, then added to the orthographic size or the field
 * of view and clamped.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour {

	public Camera cam;
	public float perspectiveZoomSpeed = 0.5f;       
	public float orthoZoomSpeed = 0.5f;  

	void Update(){
		if (Input.touchCount == 2)
		{
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// This is positive when the fingers close, which zooms out. For example, a gap going
			// from 100 to 80 pixels gives 20, and 20 times 0.5 adds 10.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			if (cam.orthographic)
			{
				cam.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;         

				cam.orthographicSize = Mathf.Clamp(cam.orthographicSize, 1f, 10f);
			}
			else {
				cam.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

				cam.fieldOfView = Mathf.Clamp(cam.fieldOfView, 0.1f, 179.9f); 
			}
		}
	}
}
