// Stands in for Unity IAP (UnityEngine.Purchasing), the in-app billing service. It answers unpaid:
// every purchase ends in the listener's failure call and a restore restores nothing, unless a test
// calls StoreStandIn.ApproveNextPurchase().
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition = new ProductDefinition();
		public ProductMetadata metadata = new ProductMetadata();
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();

		/// <summary>
		/// null for an id that was not added.
		/// </summary>
		public Product WithID(string mId)
		{
			return all.Find(p => p.definition.id == mId);
		}
	}

	/// <summary>
	/// What the game hears back from the store.
	/// </summary>
	public interface IStoreListener
	{
		void OnInitialized(StoreController mController, AppleExtensions mAppleExtensions);
		void ProcessPurchase(Product mProduct);
		void OnPurchaseFailed(Product mProduct, string mReason);
	}

	/// <summary>
	/// Collects the products to register: the game's id and the store's id.
	/// </summary>
	public class StoreBuilder
	{
		internal ProductCollection products = new ProductCollection();

		public void AddProduct(string mId, string mStoreId)
		{
			Product tmpProduct = new Product();
			tmpProduct.definition.id = mId;
			tmpProduct.definition.storeSpecificId = mStoreId;
			products.all.Add(tmpProduct);
		}
	}

	public class StoreController
	{
		public ProductCollection products;
		internal IStoreListener listener;

		public void InitiatePurchase(string mId)
		{
			Product tmpProduct = products.WithID(mId);
			Engine.Print("[store] purchase " + tmpProduct.definition.storeSpecificId);
			StoreStandIn.Later(() =>
			{
				if (StoreStandIn.approveNext)
				{
					StoreStandIn.approveNext = false;
					Engine.Print("[store] approved (test)");
					listener.ProcessPurchase(tmpProduct);
				}
				else
				{
					Engine.Print("[store] declined: not paid");
					listener.OnPurchaseFailed(tmpProduct, "PaymentDeclined");
				}
			});
		}
	}

	public class AppleExtensions
	{
		/// <summary>
		/// Nothing was ever bought here, so nothing comes back; the call ends with success.
		/// </summary>
		public void RestoreTransactions(Action<bool> mCallback)
		{
			Engine.Print("[store] restore");
			StoreStandIn.Later(() =>
			{
				Engine.Print("[store] restore: nothing to restore");
				mCallback(true);
			});
		}
	}

	public static class StoreStandIn
	{
		internal static bool approveNext;
		static List<KeyValuePair<float, Action>> answers = new List<KeyValuePair<float, Action>>();

		static StoreStandIn()
		{
			Engine.OnReset += () =>
			{
				approveNext = false;
				answers.Clear();
			};
			Engine.OnFrame += () =>
			{
				while (answers.Count > 0 && Time.time >= answers[0].Key)
				{
					Action tmpAnswer = answers[0].Value;
					answers.RemoveAt(0);
					tmpAnswer();
				}
			};
		}

		/// <summary>
		/// The store answers each request a second after it was asked, as a real one takes a moment.
		/// </summary>
		internal static void Later(Action mAnswer)
		{
			answers.Add(new KeyValuePair<float, Action>(Time.time + 1f, mAnswer));
		}

		/// <summary>
		/// Initialises at once: each product gets a made-up price ("$0.99", "$1.99", ...).
		/// </summary>
		public static void Initialize(IStoreListener mListener, StoreBuilder mBuilder)
		{
			StoreController tmpController = new StoreController();
			tmpController.products = mBuilder.products;
			tmpController.listener = mListener;
			for (int i = 0; i < tmpController.products.all.Count; i++)
			{
				tmpController.products.all[i].metadata.localizedPriceString = "$" + i + ".99";
			}
			Engine.Print("[store] initialised, " + tmpController.products.all.Count + " products");
			mListener.OnInitialized(tmpController, new AppleExtensions());
		}

		/// <summary>
		/// For tests only: the next InitiatePurchase goes through ProcessPurchase instead of
		/// failing. Cleared by Engine.OnReset.
		/// </summary>
		public static void ApproveNextPurchase()
		{
			approveNext = true;
		}
	}
}

// GlobalGameHelper imports this namespace; nothing in it is called.
namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
	}
}
