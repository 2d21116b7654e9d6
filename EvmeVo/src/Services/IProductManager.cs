/*
 * Keeps the products of each electronic: adds a list of product properties for an electronic,
 * removes them all again, lists them, lists every electronic, and reads one product's properties
 * as key/value string pairs.
 */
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

        ImmutableList<KeyValuePair<string, string>> GetProperties(EntityId electronicId, EntityId productId, ElectronicType electronicType);

        void AddProductsInHolder(ElectronicItemState electronic, List<ProductProperties> productList);

        void RemoveAllProductsForElectronic(ElectronicItemState electronic);
    }
}
