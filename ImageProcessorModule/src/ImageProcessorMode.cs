namespace ImageProcessorModule
{
    /// <summary>
    /// The first three are the values of the Core setting ProcessingWindowMode: the dialog always,
    /// only when the face or frame is in doubt, or never.
    /// </summary>
    public enum ImageProcessorMode
    {
        Manual,
        SemiAuto,
        Auto,
        Configuration
    }
}
