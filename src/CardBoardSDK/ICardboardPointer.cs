using UnityEngine;

namespace CardBoardSDK
{
	/// Generic reticle pointer API.
	///
	/// Defines a generic API for attaching a Cardboard reticle to different types of pointing
	/// implementations.
	public interface ICardboardPointer
	{
	    void OnGazeEnabled();
	    void OnGazeDisabled();
	    /// <summary>
	    /// Starts a gaze on targetObject at the world-space hit point, which OnGazeStay then
	    /// updates each frame while the gaze continues.
	    /// </summary>
	    void OnGazeStart(Camera camera, GameObject targetObject, Vector3 intersectionPosition);
	    void OnGazeStay(Camera camera, GameObject targetObject, Vector3 intersectionPosition);
	    /// <summary>
	    /// Carries no hit point, only the object the gaze left.
	    /// </summary>
	    void OnGazeExit(Camera camera, GameObject targetObject);
	    /// <summary>
	    /// Start and end bracket one trigger press on the given camera.
	    /// </summary>
	    void OnGazeTriggerStart(Camera camera);
	    void OnGazeTriggerEnd(Camera camera);
	}
}
