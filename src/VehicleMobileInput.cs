/*
 * Turns player input into throttle, brake, handbrake and steering for a VehicleController every
 * frame. OnEnable picks one InputMode from the player's chosen control type, or the keyboard mode
 * in the editor. Update reads that mode and maps the pedals through the transmission or a
 * low-speed reverse rule. It smooths steering with a low-pass filter and writes everything to the
 * target. Modes whose UsesEngine returns false leave the pedal values to be set through the public
 * setters.
 */
using UnityEngine;
using EVP;

public class VehicleMobileInput : MonoBehaviour
{
	public enum Transmission { P, R, N, D }

	public VehicleController target;
	public Camera mainCamera;
	public AcceleromenerInputMode accelerometerInput = new AcceleromenerInputMode();
	public WheelInputMode wheelInput = new WheelInputMode();
	public ArrowsInputMode arrowsInput = new ArrowsInputMode();
	[Space]
	public EditorInputMode editorInput = new EditorInputMode();

	[Header("Transmission")]
	public bool useTransmission = false;
    /// <summary>
    /// Speed at or below which the pedals swap roles, so the brake drives the car backwards.
    /// </summary>
    public float minSpeed;

	private InputMode currentInput = null;
	private float AccelerometerUpdateInterval = 1.0f / 60.0f;
	private float LowPassKernelWidthInSeconds = 0.1f;        
	private float lowPassValue;
	private float LowPassFilterFactor;

	/// <summary>
	/// Setters are public so other components can push pedal values, which Update then forwards.
	/// </summary>
	public float ThrottleInput {private get; set;}
	public float BrakeInput {private get; set;}
	public float HandbrakeInput {private get; set;}
	public Transmission TransInput {get; private set; }

	void OnEnable ()
	{
		if (target == null)
		{
			// With nothing assigned, the first VehicleController found in the scene is used.
			target = FindObjectOfType <VehicleController>();
		}

		// The camera is given even when another mode is chosen, since the default case falls back
		// to this mode.
		accelerometerInput.SetCamera(mainCamera);
		switch (PlayerInfo.SelectedControlType)
		{
			case PlayerInfo.ControlType.ACCELEROMETER:
				currentInput = accelerometerInput;
				break;
			case PlayerInfo.ControlType.ARROWS:
				currentInput = arrowsInput;
				break;
			case PlayerInfo.ControlType.VISUAL_WEEL:
				currentInput = wheelInput;
				break;
			default:
				currentInput = accelerometerInput;
				break;
		}

		// In the editor the keyboard drives, whatever the player chose.
		if (Application.isEditor)
		{
			currentInput = editorInput;
		}
	}

	void Start ()
	{
		TransInput = Transmission.D;
		// (1/60) / 0.1 gives about 0.167, so each Update moves the filtered steering a sixth of
		// the way toward the raw value.
		LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
		// Seeds the filter with the current tilt rather than zero.
		lowPassValue = Input.acceleration.x;
	}
	
	void Update ()
	{
		if (target == null)
		{
			return;
		}

		// For modes returning false, the pedal values keep whatever the setters or Reset last
		// stored.
		if (currentInput.UsesEngine())
		{
			ThrottleInput = currentInput.GetAcceleratorInput();
			BrakeInput = currentInput.GetBrakeInput();
			HandbrakeInput = currentInput.GetHandbrakeInput();
		}


		if (useTransmission)
		{
			switch(TransInput)
			{
				case Transmission.D:
					target.throttleInput = ThrottleInput;
					target.brakeInput = BrakeInput;
					break;
				case Transmission.R:
					target.throttleInput = -ThrottleInput;
					target.brakeInput = BrakeInput;
					break;
				case Transmission.P:
					// Park ignores the pedals and holds full brake.
					target.brakeInput = 1.0f;
					target.throttleInput = 0f;
					break;
				case Transmission.N:
					target.brakeInput = BrakeInput;
					target.throttleInput = 0f;
					break;
			}
		}
		else
		{
			// If the target speed is at or below the speed that is close to zero,
			// apply an inverse brake input and an inverse accelerator input,
			// else use normal input.
			if (target.speed <= minSpeed)
			{
				// For example, with minSpeed 0.5, speed 0.2 and brake 1, throttleInput becomes -1
				// and the car reverses, while the accelerator acts as the brake.
				target.throttleInput = -BrakeInput;
				target.brakeInput = ThrottleInput;
			}
			else
			{
				target.throttleInput = ThrottleInput;
				target.brakeInput = BrakeInput;
			}
		}
		
		float steerInput = currentInput.GetSteerInput();
		lowPassValue = Mathf.Lerp(lowPassValue, steerInput, LowPassFilterFactor);
		target.steerInput = lowPassValue;

		target.handbrakeInput = HandbrakeInput;
	}

	/// <summary>
	/// Clears the stored pedals, and the next Update passes the zeros to the target.
	/// </summary>
	public void Reset ()
	{
		ThrottleInput = 0f;
		BrakeInput = 0f;
		HandbrakeInput = 0f;
	}

	public void setCurrentTransmissionMode(Transmission mode)
	{
		TransInput = mode;
		// Runs Update at once so the new gear reaches the target without waiting a frame.
		Update();
	}

	[System.Serializable]
	public class AcceleromenerInputMode : InputMode
	{
		public float accelerationFactor = 1.0f;
		
		[Space]
		public float maxCameraRotation = 90f;
		
		protected Camera mainCamera;


		private float acceleration;

		public void SetCamera (Camera camera)
		{
			mainCamera = camera;
		}

		public override float GetSteerInput ()
		{	
			acceleration = Input.acceleration.x * accelerationFactor;
			if (mainCamera != null)
			{
				Vector3 rotation = mainCamera.transform.rotation.eulerAngles;
				// Rolls the camera against the tilt: acceleration 0.5 with maxCameraRotation 90
				// sets z to -45 degrees, keeping x and y.
				rotation.z = -acceleration * maxCameraRotation;
				mainCamera.transform.rotation = Quaternion.Euler(rotation);
			}

			return acceleration;
		}
	}

	[System.Serializable]
	public class EditorInputMode : InputMode
	{
		public KeyCode right = KeyCode.D;
		public KeyCode left = KeyCode.A;
		[Space]
		public float steerSpeed = 100.0f;

		[Space]
		public KeyCode accelerator = KeyCode.W;
		public KeyCode brake = KeyCode.S;
		public KeyCode handBrake = KeyCode.Space;

		private float steeringAmount;


		public override float GetSteerInput ()
		{
			// Returns -1, 0 or 1, and holding both keys cancels to 0.
			float axis = 0;

			if (Input.GetKey(right))
			{
				axis++;
			}

			if (Input.GetKey(left))
			{
				axis--;
			}

			return axis;
		}

        public override bool UsesEngine()
        {
			return true;
        }

        public override float GetAcceleratorInput()
        {
            return Input.GetKey(accelerator) ? 1.0f : 0.0f;
        }

        public override float GetBrakeInput()
        {
            return Input.GetKey(brake) ? 1.0f : 0.0f;
        }

        public override float GetHandbrakeInput()
        {
            return Input.GetKey(handBrake) ? 1.0f : 0.0f;
        }
    }

	[System.Serializable]
	public class WheelInputMode : InputMode
	{
		public SteeringWheel wheel;

		public override float GetSteerInput()
		{
			// The Unity object check gives 0 when no wheel is assigned or it has been destroyed.
			return wheel ? wheel.GetInput() : 0f;
		}

	}

	[System.Serializable]
	public class ArrowsInputMode : InputMode
	{
		public ArrowsInput arrowsInput;

		public override float GetSteerInput()
		{
			return arrowsInput ? arrowsInput.GetInput() : 0f;
		}

	}


	/// <summary>
	/// Defaults mean no steering, no pedals and UsesEngine false, so a subclass overrides only what
	/// it supplies.
	/// </summary>
	public abstract class InputMode
	{
		public virtual float GetSteerInput ()
		{
			return 0.0f;
		}

		public virtual bool UsesEngine ()
		{
			return false;
		}

		public virtual float GetAcceleratorInput ()
		{
			return 0.0f;
		}

		public virtual float GetBrakeInput ()
		{
			return 0.0f;
		}

		public virtual float GetHandbrakeInput ()
		{
			return 0.0f;
		}
	}
}
