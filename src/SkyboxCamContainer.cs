using UnityEngine;

/* Container for skybox camera.
 *
 * This concept was suggested by the Unity Community Wiki at
 * http://wiki.unity3d.com/index.php/Skybox_Manual#Skybox_as_parent
 *
 * It allows camera effects to be applied to the skybox.
 *
 */
public class SkyboxCamContainer : MonoBehaviour {
    public Transform anchor;
    public Transform skycam;
	public Material[] skyMats;
	public float orbitSpeed	= 0.2f;
	public bool chkLevel;

	/// <summary>
	/// The anchor must be the parent camera and the "SkyboxCam" child must exist; otherwise the
	/// object disables itself.
	/// </summary>
	void Start() {
        anchor = transform.parent;
        skycam = transform.FindChild("SkyboxCam");

        if (anchor == null) {
            Debug.LogError("No anchor parent character camera (main camera) has been defined. Disabling object.");
            gameObject.active = false;
        }

        if (skycam == null) {
            Debug.LogError("No skycam child camera has been defined. Disabling object.");
            gameObject.active = false;
        }
    }

	void Update () {
		// The flag is set while a level loads so that a new skybox is picked only once, on the
		// first frame after loading.
		if (Application.isLoadingLevel)	 {
            chkLevel = true;
        }
		// if skymats array is longer than 0 and were in the game, switch skymaterials
		if ( chkLevel && Application.loadedLevelName == "game_standalone" && skyMats.Length > 0 ) {
            // Set skybox material.
			RenderSettings.skybox = skyMats[Random.Range(0, skyMats.Length)];
			chkLevel = false;
        }

		// parent rotation
		transform.Rotate( Vector3.down * Time.deltaTime * orbitSpeed );
		// Only yaw is kept, so the skybox turns slowly about the vertical axis.
		transform.eulerAngles = new Vector3( 0, transform.eulerAngles.y, 0 );
		
		// child rotation
        skycam.eulerAngles = new Vector3(anchor.eulerAngles.x, transform.eulerAngles.y, anchor.eulerAngles.z);
    }
}
