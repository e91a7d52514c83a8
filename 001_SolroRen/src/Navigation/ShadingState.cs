namespace SolroRen.Navigation
{
    /// <summary>
    /// How much of the shading overlay is shown. A new shading box starts at the first state,
    /// covering its page.
    /// </summary>
    public enum ShadingState
    {
        Visible,
        Invisible,
        Partial
    }
}
