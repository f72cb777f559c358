// Stand-in for Unity IAP's codeless IAPButton: a click on the Button on the same object starts a purchase of
// productId. There is no store here, so the purchase fails (PurchasingUnavailable) unless a test set
// CompleteNextPurchaseForTest.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    [RequireComponent(typeof(Button))]
    public class IAPButton : MonoBehaviour
    {
        [System.Serializable] public class OnPurchaseCompletedEvent : UnityEvent<Product> { }
        [System.Serializable] public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        // Test-only: the next purchase (of any IAPButton) completes instead of failing; reset after that purchase.
        public static bool CompleteNextPurchaseForTest;

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        void Start()
        {
            GetComponent<Button>().onClick.AddListener(PurchaseProduct);
        }

        void PurchaseProduct()
        {
            var product = new Product { definition = new ProductDefinition { id = productId } };
            bool complete = CompleteNextPurchaseForTest;
            CompleteNextPurchaseForTest = false;
            if (complete) onPurchaseComplete.Invoke(product);
            else onPurchaseFailed.Invoke(product, PurchaseFailureReason.PurchasingUnavailable);
        }
    }
}
