namespace Security_BELLARIO
{
    /// <summary>
    /// Application types that SecurityCript.CalculateActivationCode tells apart by their byte value;
    /// any other value takes its third branch.
    /// </summary>
    public enum AppType : byte
    {
        BellarioAES,
        BellarioBluAES
    }
}
