/*
 * Switches which of three scene cameras is enabled, either at once or after a timed move. The
 * transition coroutine slides the source camera onto the target's pose, then calls EnableOneCamera
 * so only the target stays on.
 */
using UnityEngine;
using System.Collections;

public class CameraManager : MonoBehaviour {

	public static CameraManager instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<CameraManager>();
			}
			return _instance;
		}
	}
	
	private static CameraManager _instance;

	public Camera startCam;
	public Camera playerCam;
	public Camera deadCam;
	
	public void TransitionCamera(Camera from, Camera to)
	{
		StartCoroutine(Transitioning(from,to));
	}

	public void TransitionCamera(CameraEnum from, CameraEnum to)
	{
		StartCoroutine(Transitioning(TranslateCamEnum(from),TranslateCamEnum(to)));
	}
	
	IEnumerator Transitioning(Camera from, Camera to)
	{
		Vector3 initialPosition = from.transform.position;
		Quaternion initialRotation = from.transform.rotation;

		float time = 0f;
		float rate = 2f;
		// time grows by twice each wait, so the move lasts about half a second whatever the wait:
		// with a 0.1 s wait, five steps reach 1.
		while (time < 1f) {
			time += rate*StaticVariables.updateEveryNSeconds;
			from.transform.position = Vector3.Lerp (initialPosition, to.transform.position, time);
			from.transform.rotation = Quaternion.Lerp (initialRotation, to.transform.rotation, time);
			yield return new WaitForSeconds (StaticVariables.updateEveryNSeconds);
		}
		// Snaps exactly onto the target after the last step.
		from.transform.position = to.transform.position;
		from.transform.rotation = to.transform.rotation;

		EnableOneCamera (to);
	}

	Camera TranslateCamEnum(CameraEnum camEnum)
	{
		Camera res;
		if (camEnum == CameraEnum.Start) res = startCam;
		else if (camEnum == CameraEnum.Main) res = playerCam;
		else if (camEnum == CameraEnum.Dead) res = deadCam;
		else res = playerCam;
		return res;
	}

	public void EnableOneCamera(CameraEnum camEnum)
	{
		EnableOneCamera (TranslateCamEnum(camEnum));
	}
	
	public void EnableOneCamera(Camera cam)
	{
		startCam.enabled = false;
		playerCam.enabled = false;
		deadCam.enabled = false;
		// Set after clearing all three, so the target stays on even if it is one of them.
		cam.enabled = true;
	}
}
