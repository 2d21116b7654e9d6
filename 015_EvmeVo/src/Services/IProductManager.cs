using System.Collections.Generic;
using System.Collections.Immutable;
using EvmeVo.Dtos;
using LorsaLix.Dtos;

namespace EvmeVo.Services
{
    public interface IProductManager
    {
        IList<ProductItemState> GetProducts(ElectronicItemState id);

        IList<ElectronicItemState> GetAllElectronics();

        void ReplaceProductInHolder(ElectronicItemState electronic, ProductItemState oldProduct, ProductItemState newProduct);

        ImmutableList<KeyValuePair<string, string>> GetProperties(EntityId electronicId, EntityId productId, ElectronicType electronicType);

        void AddProductsInHolder(ElectronicItemState electronic, List<ProductProperties> productList);

        void RemoveProductFromHolder(ElectronicItemState electronic, List<ProductProperties> products);

        void AddProductsToExistingElectronic(ElectronicItemState electronic, List<ProductProperties> products);

        void RemoveAllProductsForElectronic(ElectronicItemState electronic);
    }
}
