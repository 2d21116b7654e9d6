namespace GardasoftDriverModule.Services
{
    public interface IConfigurationTranslatorService
    {
        /// <summary>
        /// The configuration lines the controller gives, as sections.
        /// </summary>
        GardasoftConfiguration TranslateConfiguration(string[] configuration);
    }
}
