/*
 * Describes one store product. Id and Type feed Unity Purchasing through Definition, while Price
 * and PurchaseAmount are game-side values, and Purchaser sends Price to AppsFlyer after a
 * purchase.
 */
using System;
using UnityEngine.Purchasing;

public class InAppPurchases
{

    public string Id { get; set; }
    public ProductType Type { get; set; }
    public float PurchaseAmount { get; set; }
    public float Price { get; set; }

    public InAppPurchases()
    {

    }

    public InAppPurchases(string id,  ProductType type)
    {
        this.Id = id;
        this.Type = type;
    }

    /// <summary>
    /// Builds a new ProductDefinition from the current Id and Type on every access.
    /// </summary>
    public ProductDefinition Definition
    {
        get
        {
            return new ProductDefinition(Id, Type);
        }

    }

}
