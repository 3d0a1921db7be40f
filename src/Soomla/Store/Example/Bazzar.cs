/*
 * Sets itself as the static Instance in Awake. In Start, it creates the store event handler and
 * initializes the Soomla store with MuffinRushAssets. Payment requests item "full", and
 * FullVersion sets BStep and saves it.
 */
using UnityEngine;

namespace Soomla.Store.Example {
    public class Bazzar : MonoBehaviour {

        public static Bazzar Instance;
        public static ExampleEventHandler Handler;

        private void Awake() {
            Instance = this;
        }

        void Start() {
            Handler = new ExampleEventHandler ();
            SoomlaStore.Initialize (new MuffinRushAssets());
        }

        public void Payment()
        {
            // buy a virtual item
            StoreInventory.BuyItem("full");
        }

        public void FullVersion()
        {
            DataController.BStep = true;
            DataController.Save();
        }
    }
}
