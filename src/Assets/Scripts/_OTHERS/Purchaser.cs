/*
 * Keeps one persistent Unity IAP listener across scenes and registers eight consumable product ids
 * with the store once. The store controller is kept in a static field, so GetController returns
 * null until initialization succeeds, and stays null after a failure, which is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Set by the first instance; each later copy created by a scene load is destroyed
        /// immediately in Awake.
        /// </summary>
        private static bool exist = false;
        private static IStoreController m_StoreController;

        public static string kProductIDConsumableA = "tier_1";
        public static string kProductIDConsumableB = "tier_2";
        public static string kProductIDConsumableC = "tier_3";
        public static string kProductIDConsumableD = "tier_4";
        public static string kProductIDConsumableE = "tier_5";
        public static string kProductIDConsumableF = "tier_6";
        public static string kProductIDConsumableG = "tier_ads";
        public static string kProductIDConsumableH = "tier_promo";

        void Awake()
        {
            if (!exist)
            {
                exist = true;
                DontDestroyOnLoad(this.gameObject);
            }
            else
            {
                // Destroying the copy keeps a single listener registered for purchases.
                DestroyImmediate(this.gameObject);
                return;
            }
        }

        void Start()
        {
            // The static controller survives scene loads, so initialization runs only while no
            // store connection exists yet.
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        private void InitializePurchasing()
        {
            // Each id must be added to the builder before Initialize, which reports back through
            // OnInitialized or OnInitializeFailed on this object.
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            builder.AddProduct(kProductIDConsumableA, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableB, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableC, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableD, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableE, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableF, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableG, ProductType.Consumable);
            builder.AddProduct(kProductIDConsumableH, ProductType.Consumable);

            UnityPurchasing.Initialize(this, builder);
        }

        public static IStoreController GetController()
        {
            return m_StoreController;
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_StoreController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }
    }
}
