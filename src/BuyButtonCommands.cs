/*
 * Starts a store purchase when a buy button is clicked; the product name comes from the button
 * object's own name.
 */
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Buy button commands.
/// </summary>
[System.Reflection.Obfuscation(Exclude = true)]
public class BuyButtonCommands : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    [System.Reflection.Obfuscation(Exclude = true)]
    public void on_click() {
        // A name such as "Button (buy)_10" splits to give "10", which buys "pack_10".
        string[] buttonInfo = this.gameObject.name.Split('_');

        if (this.gameObject.name.StartsWith("Button (buy)"))
        {
            OpenIABSlots.purchaseProduct("pack_" + buttonInfo[1]);
        }
    }

}
