namespace OptoProductUtils.Module
{
    /// <summary>
    /// Set by AbstracModuleRegistrar.SetDevelopmentMode; true when the simulated transporters are used.
    /// </summary>
    public static class DevelopmentHolder
    {
        public static bool IsDevelopment { get; set; }
    }
}
