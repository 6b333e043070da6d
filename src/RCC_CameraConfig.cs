using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Camera/Auto Camera Config")]
public class RCC_CameraConfig : MonoBehaviour {

	private Bounds combinedBounds;
	public bool automatic = true;
	public float distance = 10f;
	public float height = 5f;

	void Awake(){

		// If automatic enabled, calculatng distance and height values according to bounds of the vehicle.
		if (automatic) {

			// Renderer.bounds is world-axis-aligned, so rotation is reset to identity first;
			// otherwise a yawed vehicle would report inflated extents.
			Quaternion tempRot = transform.rotation;
			transform.rotation = Quaternion.identity;

			// Example: largest half-extent 2.5 gives distance 3 and height 1.25.
			distance = MaxBoundsExtent (transform)*1.2f;
			height = MaxBoundsExtent (transform) * .5f;

			// Small vehicles still get at least one unit of camera height.
			if (height < 1f)
				height = 1f;

			transform.rotation = tempRot;

		}

	}

	public void SetCameraSettings(){

		//	Setting distance and height values to the RCC Camera.
		RCC_Camera RCCCamera = FindObjectOfType<RCC_Camera>();

		if(!RCCCamera)	// No main RCC Camera found.
			return;

		RCCCamera.TPSDistance = distance;
		RCCCamera.TPSHeight = height;

	}

	public static float MaxBoundsExtent(Transform obj) {
		
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer> ();

		//	Calculating max bounds size manually
		Bounds b = new Bounds();
		// The first counted renderer seeds the bounds, so the default box at the origin is never
		// encapsulated; with none counted the result is 0.
		bool inited = false;

		foreach (Renderer render in renderers) {
			
			if (render is TrailRenderer || render is ParticleRenderer || render is ParticleSystemRenderer)
				continue;
			
			if (!inited) {
				inited = true;
				b = render.bounds;
			} else {
				b.Encapsulate (render.bounds);
			}
		
		}

		return Mathf.Max(new float[3] { b.extents.x, b.extents.y, b.extents.z });
		
	}

}
