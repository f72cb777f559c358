// Stand-in for Unity IAP's codeless IAPButton: a click on the Button on the same object starts a purchase.
// There is no store here, so the purchase fails (PurchasingUnavailable) unless a test set CompleteNextPurchaseForTest.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    [RequireComponent(typeof(Button))]
    public class IAPButton : MonoBehaviour
    {
        // Test-only: the next purchase (of any IAPButton) completes instead of failing; reset after that purchase.
        public static bool CompleteNextPurchaseForTest;

        public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();
        public UnityEvent<Product, PurchaseFailureReason> onPurchaseFailed = new UnityEvent<Product, PurchaseFailureReason>();

        void Start()
        {
            GetComponent<Button>().onClick.AddListener(PurchaseProduct);
        }

        void PurchaseProduct()
        {
            var product = new Product();
            bool complete = CompleteNextPurchaseForTest;
            CompleteNextPurchaseForTest = false;
            if (complete) onPurchaseComplete.Invoke(product);
            else onPurchaseFailed.Invoke(product, PurchaseFailureReason.PurchasingUnavailable);
        }
    }
}
