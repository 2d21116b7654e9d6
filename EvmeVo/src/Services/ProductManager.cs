/*
 * Keeps an in-memory map from each electronic item to the product items held for it, and answers
 * property queries for one product. Products are added per electronic, removed by matching
 * ProductProperties, or replaced in place. GetProperties finds the electronic and product by
 * EntityId, gets the electronic's controller through the inherited IoManager search, and labels
 * each property with its key. An electronic must first be added with AddProductsInHolder; the
 * other mutators skip or throw for one not held.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using OptoProductUtils.Module;
using EvmeVo.Dtos;
using LorsaLix;
using LorsaLix.Device;
using LorsaLix.Dtos;
using System.Collections.Immutable;
using EvmeVo.Holders;
using EvmeVo.KnowledgeBase;

namespace EvmeVo.Services
{
    public class ProductManager : IoManager, IProductManager
    {
        private readonly IDictionary<ElectronicItemState, IList<ProductItemState>> _productHolder =
            new Dictionary<ElectronicItemState, IList<ProductItemState>>();

        /// <summary>
        /// Returns null, not an empty list, for an electronic never added or already removed.
        /// </summary>
        public IList<ProductItemState> GetProducts(ElectronicItemState id)
        {
            if (_productHolder.ContainsKey(id))
            {
                return _productHolder[id];
            }
            return null;
        }

        public IList<ElectronicItemState> GetAllElectronics()
        {
            return _productHolder.Keys.ToList();
        }

        public void ReplaceProductInHolder(ElectronicItemState electronic, ProductItemState oldProduct, ProductItemState newProduct)
        {
            // An unknown electronic throws KeyNotFoundException; a product not in the list gives
            // index -1, which the list indexer rejects.
            _productHolder[electronic][_productHolder[electronic].IndexOf(oldProduct)] = newProduct;
        }

        public ImmutableList<KeyValuePair<string, string>> GetProperties(EntityId electronicId, EntityId productId, ElectronicType electronicType)
        {
            // SingleOrDefault throws if two held electronics share this Id.
            var electronicItem = _productHolder.Keys.SingleOrDefault(electronic => Equals(electronic.Id, electronicId));
            if (electronicItem == null)
            {
                return null;
            }
            var productItem = _productHolder[electronicItem].SingleOrDefault(product => Equals(product.Id, productId));
            // The cast throws InvalidCastException if the resolved controller is not an
            // ISpecificDeviceController; a null result passes through.
            var controller = (ISpecificDeviceController) GetController(electronicId);
            if (controller != null)
            {
                // Product types are matched by serial number; an unknown productId leaves
                // properties null.
                var properties = controller.ProductTypesList.SingleOrDefault(product => productItem != null && product.SerialNumber.Equals(productItem.Properties.SerialNumber));
                IList<IPropertyWithKey> productPropertiesKeys = GetPropertyKeys(electronicType);
                // Each property Id must match exactly one key, or Single throws.
                return controller.GetProductProperties(properties).
                    Select(property => new KeyValuePair<string, string> (productPropertiesKeys.Single(key => key.Id == property.Id).Key, property.Property)).ToList().
                    ToImmutableList();
            }
            return null;
        }

        public void AddProductsInHolder(ElectronicItemState electronic, List<ProductProperties> productList)
        {
            var productItemList = new List<ProductItemState>();
            productList.ForEach(product => productItemList.Add(new ProductItemState(product.SerialNumber, electronic.Id, product)));
            // Add throws ArgumentException if this electronic is already held.
            _productHolder.Add(electronic, productItemList);
        }
        
        public void RemoveProductFromHolder(ElectronicItemState electronic, List<ProductProperties> products)
        {
            if (_productHolder.ContainsKey(electronic))
            {
                // ToList snapshots the matches so removing them does not modify the list being
                // enumerated.
                foreach (var product in _productHolder[electronic].Where(product => products.Contains(product.Properties)).
                    ToList())
                {
                    _productHolder[electronic].Remove(product);
                }
            }
        }

        public void AddProductsToExistingElectronic(ElectronicItemState electronic, List<ProductProperties> products)
        {
            if (_productHolder.ContainsKey(electronic))
            {
                // Products for an electronic not held are silently dropped.
                products.ForEach(product => _productHolder[electronic].Add(new ProductItemState(product.SerialNumber, electronic.Id, product)));
            }
        }

        public void RemoveAllProductsForElectronic(ElectronicItemState electronic)
        {
            _productHolder.Remove(electronic);
        }
    }
}
