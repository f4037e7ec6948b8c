namespace Mars.quariVia.SLR.Controls
{
	/// <summary>
	/// A control that shows one camera property, named by its CameraPropertyName: NoInfoText where
	/// the camera lacks the property, and Save writes the control's value back to the camera.
	/// </summary>
	public interface ISlrControl
	{
		string NoInfoText { get; set; }

		void SetCamera(Camera camera);

		void Save();
	}
}
