using System.Collections.Generic;
using System.Collections.Immutable;
using GeneralModuleUi.Mvvm.Module.Model;

namespace GardasoftDriverModule.Mvvm.Models
{
    public class ConfigurationModel : AbstractWidgetModel
    {
        public ConfigurationModel(ActionButtonContextMenuItem[] actionList,
            ImmutableList<KeyValuePair<string, string>> configurationList) : base(actionList)
        {
            ConfigurationList = configurationList;
        }

        /// <summary>
        /// The configuration as label and value rows, in the order the widget shows them.
        /// </summary>
        public ImmutableList<KeyValuePair<string, string>> ConfigurationList { get; set; }
    }
}
