/// <summary>
/// One shared static instance holds the two steering flags.
/// </summary>
public class RCC_Settings {

	public static RCC_Settings instance = new RCC_Settings();
	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;

}
