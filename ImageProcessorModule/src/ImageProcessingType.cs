namespace ImageProcessorModule
{
    /// <summary>The kind of face the crop is built around.</summary>
    public enum ImageProcessingType
    {
        HumanFace,
        PetFace
    }
}
