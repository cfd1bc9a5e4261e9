using System;
using UnityEngine;
using UnityEngine.Purchasing;
using PlayFab.ClientModels;
using PlayFab;
using System.Collections.Generic;
using UnityEngine.UI;

//Script das compras
public class Purchaser : MonoBehaviour, IStoreListener
{
    //ID do que queremos comprar
    private static IStoreController m_StoreController;
    /// <summary>
    /// Both references are static, so they survive scene reloads, and Start skips initializing once
    /// they are set.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;

    public static string Crys13200IDConsumable = "13200crystals";
    public static string Crys4800IDConsumable = "4800crystals";
    public static string Crys2200IDConsumable = "2200crystals";
    public static string Crys400IDConsumable = "400crystals";
    public static string StarterPackIDNonConsumable = "starterpack";
    public static string RemoveAdvertisementsIDNonConsumable = "noads";
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original"; 

    public Player player;
    public int randomLegendary;
    public Animator animCrystal;

    [SerializeField] GameObject panel;

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }

        player = GameObject.Find("scriptSave").GetComponent<Player>();
    }

    //inicia unity purchasing
    public void InitializePurchasing()
    {
        //Se já estiver inicializado, não inicia de novo
        if (IsInitialized())
        {
            return;
        }


        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // AddProduct() tem que ser adicionado para todos os produtos
        builder.AddProduct(Crys400IDConsumable, ProductType.Consumable);
        builder.AddProduct(Crys2200IDConsumable, ProductType.Consumable);
        builder.AddProduct(Crys4800IDConsumable, ProductType.Consumable);
        builder.AddProduct(Crys13200IDConsumable, ProductType.Consumable);
        builder.AddProduct(StarterPackIDNonConsumable, ProductType.NonConsumable);
        builder.AddProduct(RemoveAdvertisementsIDNonConsumable, ProductType.NonConsumable);

        // Initialization is asynchronous. Until OnInitialized stores both references, every buy
        // and restore call only logs a failure.
        UnityPurchasing.Initialize(this, builder);
    }


    //Checa se já iniciou ou não
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    //Métodos dos botões de compra refencia para mesma função
    
    public void Buy400Crystals()
    {
        BuyProductID(Crys400IDConsumable);
    }
    public void Buy2200Crystals()
    {
        BuyProductID(Crys2200IDConsumable);
    }
    public void Buy4800Crystals()
    {
        BuyProductID(Crys4800IDConsumable);
    }
    public void Buy13200Crystals()
    {
        BuyProductID(Crys13200IDConsumable);
    }
    public void BuyStarterPack()
    {
        BuyProductID(StarterPackIDNonConsumable);
    }
    public void BuyNoAds()
    {
        BuyProductID(RemoveAdvertisementsIDNonConsumable);
    }


    //Método que busca ID na loja
    void BuyProductID(string productId)
    {
        //Initialized?
        if (IsInitialized())
        {
            //Essa compra encontrou algum id?
            Product product = m_StoreController.products.WithID(productId);

            //Há algum ID e dá pra comprar? Mostrar mensagem
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The purchase completes asynchronously. Crystals are granted in ProcessPurchase,
                // not here.
                m_StoreController.InitiatePurchase(product);
            }

            //Se der algum erro por falta de ID
            else
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }

        //Se der algum erro de falta de inicialização
        else
            Debug.Log("BuyProductID FAIL. Not initialized.");
    }


    // Restore purchases previously made by this customer.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                //Resultado restore transactions
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }

        //Outras plataformas não suportam restore
        else
        {
            // Only iPhone and OSX players take the restore path. On other platforms nothing is
            // restored.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //Checa status da IAP 
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Cache things we need to invoke later
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    //Mensagens de erro
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Unity IAP calls this for each purchase, including ones brought back by RestorePurchases.
    /// Each crystal branch adds the amount to the local player.coin first, then asks PlayFab to add
    /// the same amount of "CR". A failed PlayFab call is only logged and the local amount stays.
    /// Returning Complete tells the store the transaction is finished, so it is not delivered
    /// again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        //Mensagens e eventos da compra
        if (String.Equals(args.purchasedProduct.definition.id, Crys400IDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            player.coin += 400;
            animCrystal.Play("crystalAnim400");
            
            PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { Amount = 400, VirtualCurrency = "CR", }, result =>
            {
                Debug.Log("400");
            }, error =>
            {
                Debug.Log("ERRRRROOOUUU!!");
            });
        }

        else if (String.Equals(args.purchasedProduct.definition.id, Crys2200IDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            player.coin += 2200;
            animCrystal.Play("crystalAnim2200");

            PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { Amount = 2200, VirtualCurrency = "CR", }, result =>
            {
                Debug.Log("2200");
            }, error =>
            {
                Debug.Log("ERRRRROOOUUU!!");
            });
        }

        else if (String.Equals(args.purchasedProduct.definition.id, Crys4800IDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            player.coin += 4800;
            animCrystal.Play("crystalAnim4800");

            PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { Amount = 4800, VirtualCurrency = "CR", }, result =>
            {
                Debug.Log("4800");
            }, error =>
            {
                Debug.Log("ERRRRROOOUUU!!");
            });
        }

        else if (String.Equals(args.purchasedProduct.definition.id, Crys13200IDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            player.coin += 13200;
            animCrystal.Play("crystalAnim13200");

            PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { Amount = 13200, VirtualCurrency = "CR", }, result =>
            {
                Debug.Log("13200");
            }, error =>
            {
                Debug.Log("ERRRRROOOUUU!!");
            });
        }

        else if (String.Equals(args.purchasedProduct.definition.id, StarterPackIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The starter pack grants 2600 crystals plus one legendary picked from
            // notBuyedItemsLegendary.
            player.coin += 2600;
            animCrystal.Play("crystalAnimStarterPack");

            PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { Amount = 2600, VirtualCurrency = "CR", }, result =>
            {
                Debug.Log("2600");
            }, error =>
            {
                Debug.Log("ERRRRROOOUUU!!");
            });

            // Integer Random.Range excludes the upper bound, so with 3 entries the index is 0, 1
            // or 2. The list needs at least one entry, or the lookup below throws.
            randomLegendary = UnityEngine.Random.Range(0, player.notBuyedItemsLegendary.Count);

            // The chosen name is sent to the cloud script as a one-item list under the parameter
            // weapon.
            var request = new ExecuteCloudScriptRequest
            {
                FunctionName = "GrantLegendaryWeapon",
                FunctionParameter = new { weapon = new List<string> { player.notBuyedItemsLegendary[randomLegendary] } }
            };


            // randomLegendary is a field read again inside this callback, so it must not change
            // until the cloud script answers.
            PlayFabClientAPI.ExecuteCloudScript(request,
            result =>
            {
                //Dar lendaria e mostrar panel
                panel.SetActive(true);
                for (int i = 0; i < GameObject.Find("scriptStore").GetComponent<ShowButtons>().buttons.Length; i++)
                {
                    // The weapon is matched to a store button by GameObject name. The panel sprite
                    // comes from that button's first child image.
                    if (player.notBuyedItemsLegendary[randomLegendary] ==
                        GameObject.Find("scriptStore").GetComponent<ShowButtons>().buttons[i].name)
                    {
                        panel.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite =
                            GameObject.Find("scriptStore").GetComponent<ShowButtons>().buttons[i].transform.GetChild(0)
                                .GetComponent<Image>().sprite;
                        //Starta courotine pra esperar o taunt da arma
                        StartCoroutine(panel.GetComponent<HidePanel>().Wait());

                        break;
                    }
                }

                // Add to buyedItems before RemoveAt, because RemoveAt shifts the list and the
                // index would then point at another item.
                player.buyedItems.Add(player.notBuyedItemsLegendary[randomLegendary]);
                player.notBuyedItemsLegendary.RemoveAt(randomLegendary);

                Debug.Log("success");

                // starterPack is only set when the cloud script succeeds. On error, the crystals
                // already added remain and the button stays enabled.
                player.starterPack = true;
                player.SavePlayer();
                GameObject.Find("cashCase").GetComponent<IAPButtons>().UpdateButtons();
            }, error => { Debug.Log("mama mia"); });
        }

        else if (String.Equals(args.purchasedProduct.definition.id, RemoveAdvertisementsIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            player.noAds = true;
            player.SavePlayer();
            // This needs an active object named "cashCase" with IAPButtons in the scene, since
            // GameObject.Find returns null otherwise.
            GameObject.Find("cashCase").GetComponent<IAPButtons>().UpdateButtons();
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

}
