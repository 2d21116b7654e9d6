/*
 * Loads the properties widget's model for an electronic type, or for a product type when given.
 */
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using LorsaLix.Dtos;
using OptoProduct.Mvvm.Models;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public interface IPropertiesWidgetViewExecutor : IWidgetViewExecutor<PropertiesWidgetModel>
    {
        void LoadProperties(ElectronicType electronicType, ProductType productType);
    }
}
