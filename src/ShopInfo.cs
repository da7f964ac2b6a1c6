/*
 * Holds shop catalog data in static lists that are filled from SimpleJSON nodes. Each Parse method
 * treats its node as an array and rebuilds one list from it, reading bundleId plus amount or price
 * from each entry. A list stays null until its parse method runs, and calling that method again
 * replaces the earlier list. The two item classes have the same layout, and which fields get set
 * depends on the constructor chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ShopInfo
{
	public class ShopElement
	{
		public int value { get; private set; }
		public float price { get; private set; }
        public string accessoryName { get; private set; }
        public string bundleId { get; private set; }

		public ShopElement (string bundleId, int value) : this (bundleId, value, false)
		{
		}

		/// <summary>
		/// When valueIsPrice is true the int goes into price and value stays 0, so (id, 50, true)
		/// gives price 50 and value 0; otherwise value is set and price stays 0.
		/// </summary>
		public ShopElement (string bundleId, int value, bool valueIsPrice)
		{
            this.bundleId = bundleId;
            if (valueIsPrice) {
				price = value;
			} else {
				this.value = value;
			}
		}

		public ShopElement (string bundleId, int value, float price)
		{
			this.value = value;
			this.price = price;
            this.bundleId  = bundleId;
        }

		/// <summary>
		/// This overload leaves bundleId null and value 0.
		/// </summary>
		public ShopElement (string accessoryName, float price)
		{
			this.accessoryName = accessoryName;
			this.price = price;
		}
	}

	public class ShopAccessory
	{
		public int value { get; private set; }
		public float price { get; private set; }
        public string accessoryName { get; private set; }
        public string bundleId { get; private set; }
		
		public ShopAccessory (string bundleId, int value) : this (bundleId, value, false)
		{
		}

		public ShopAccessory (string bundleId, int value, bool valueIsPrice)
		{
            this.bundleId = bundleId;
            if (valueIsPrice) {
				price = value;
			} else {
				this.value = value;
			}
		}

		public ShopAccessory (string bundleId, int value, float price)
		{
			this.value = value;
			this.price = price;
            this.bundleId  = bundleId;
        }

		public ShopAccessory (string accessoryName, float price)
		{
			this.accessoryName = accessoryName;
			this.price = price;
		}
	}

	public static List<ShopElement> Coins;
	public static List<ShopElement> Tokens;
	public static List<ShopElement> Converters;

	public static List<ShopAccessory> Accessories;

	public const string convertCoinsShopId = "golf.gm.convert";
	public const string buyBallSkinShopId = "golf.gm.ball";
	public const string buyAimPointerShopId = "golf.gm.laser";

	public static void ParseShopInternalItems (SimpleJSON.JSONNode node)
	{
		Accessories = new List<ShopAccessory> ();
		for (int i = 0; i < node.Count; i++) {
			// Price is read as an int and passed with valueIsPrice true, so each accessory gets
			// price set and value left at 0.
			Accessories.Add (new ShopAccessory ((string)node [i] ["bundleId"], node [i] ["price"].AsInt, true));
		}
	}

	public static void ParseShopExternalItemsBoosters (SimpleJSON.JSONNode node)
	{
		Tokens = new List<ShopElement> ();
		for (int i = 0; i < node.Count; i++) {
			// The two-argument constructor stores amount in value and leaves price at 0.
			Tokens.Add (new ShopElement (node [i] ["bundleId"].Value, node [i] ["amount"].AsInt));
		}
	}

	public static void ParseShopExternalItemsCoins (SimpleJSON.JSONNode node)
	{
		Coins = new List<ShopElement> ();
		for (int i = 0; i < node.Count; i++) {
			Coins.Add (new ShopElement (node [i] ["bundleId"].Value, node [i] ["amount"].AsInt));
		}
	}

	public static void ParseShopConverterItems (SimpleJSON.JSONNode node)
	{
		Converters = new List<ShopElement> ();
		for (int i = 0; i < node.Count; i++) {
			// Converters set both fields: amount goes into value, and the int price is cast to
			// float.
			Converters.Add (new ShopElement (node [i] ["bundleId"].Value, node [i] ["amount"].AsInt, (float)node [i] ["price"].AsInt));
		}
	}

}
