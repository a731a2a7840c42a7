/*
 * Turns mouse or touch input into swipe, move and pinch-zoom callbacks, optionally only while the
 * pointer is over an overlay graphic. Update tracks a press from button down to release, reports
 * each pressed frame's pointer delta through onMove, or the change in finger spacing through
 * onZoom when two touches are down, and reports a swipe on release.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RALNEDEX {
	/**
	 * This component is for touch events processing.
	 * Just hang this script on root object under Canvas.
  	 * Place invisible Panel out of all other components with this
 	 * script to Overlay variable for correct handling touch inputs only.
	 */ 

    public class GestureDetector : MonoBehaviour {
        /// <summary>
        /// Set in Awake and OnEnable and cleared in OnDisable, so disabling any detector empties
        /// Instance even if another one is still enabled.
        /// </summary>
        private static GestureDetector instance;
        public delegate void SwipeDelegate( Vector2 swipeVector );
        public SwipeDelegate onSwipe;

        public delegate void MoveDelegate( Vector2 moveVector );
        public MoveDelegate onMove;

        public delegate void ZoomDelegate( float zoomDelta );
        public ZoomDelegate onZoom;

        public Graphic touchOverlay;

        /// <summary>
        /// Rewritten at the end of every pressed frame, so a swipe spans only the last frame's
        /// movement, not the whole press.
        /// </summary>
        private Vector3 prevTouchPosition;
        private bool isPressed;

        Canvas canvas;
        public static GestureDetector Instance {
            get { return instance; }
        }

        void Awake() {
            instance = this;
            canvas = GetComponent<Canvas>();
            if (canvas == null && touchOverlay != null) {
                Debug.Log( "GestureDetector have to be a child of Canvas for access to extended touch functionality." );
            }
        }

        void Update() {
            if (touchOverlay != null && canvas != null) {
                var pos = touchOverlay.gameObject.transform.position;
                var rect = touchOverlay.rectTransform.rect;
                var mousePosition = Input.mousePosition;
                // Treats the overlay's position as its top-left corner in screen pixels, with
                // width and height scaled by the canvas scale factor. Without a Canvas on this
                // object the check is skipped and the whole screen counts.
                if (mousePosition.x < pos.x || mousePosition.x > pos.x + rect.width * canvas.scaleFactor ||
                    mousePosition.y > pos.y || mousePosition.y < pos.y - rect.height * canvas.scaleFactor) {
                    // Leaving the area cancels the press, so its release reports no swipe, even back
                    // inside.
                    isPressed = false;
                    return;
                }
            }
            if (Input.GetMouseButtonDown( 0 ) && !isPressed) {
                isPressed = true;
                prevTouchPosition = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp( 0 )) {
                if (isPressed && onSwipe != null) {
                    onSwipe( Input.mousePosition - prevTouchPosition );
                }
                isPressed = false;
            }
            // The release frame stops here, so it never also reports a move.
            if (!isPressed)
                return;


            if (Input.touchCount == 2 && onZoom != null) {
                Touch touchZero = Input.GetTouch( 0 );
                Touch touchOne = Input.GetTouch( 1 );

                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

                // Positive when the fingers close in: a spacing of 200 last frame and 150 now
                // gives 50.
                float zoomDelta = prevMagnitude - currentMagnitude;

                onZoom( zoomDelta );
            } else {
                if (onMove != null) {
                    onMove( Input.mousePosition - prevTouchPosition );
                }
            }
            prevTouchPosition = Input.mousePosition;
        }

        private void OnEnable() {
            instance = this;
        }

        private void OnDisable() {
            instance = null;
        }
    }
}
