namespace ImageProcessorModule
{
    /// <summary>
    /// The processor's outcome (Save, Canceled, FaceNotFound, FrameNotFit, Skip) and the batch
    /// worker's verdict on a file (HumanFace, PetFace, NotAFace).
    /// </summary>
    public enum ImageProcessorResult
    {
        Save,
        Canceled,
        FaceNotFound,
        FrameNotFit,
        HumanFace,
        PetFace,
        NotAFace,
        Skip
    }
}
