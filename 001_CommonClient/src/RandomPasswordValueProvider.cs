namespace Common.Client
{
    /// <summary>
    /// The caller's own way to make the value of a generated-password placeholder.
    /// </summary>
    public delegate string RandomPasswordValueProvider();
}
