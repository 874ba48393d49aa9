/*
 * Extends ConversationManager to keep SolsticeGameManager.inConvo in step with conversations. When
 * one ends, it hides the dialogue panel, applies that conversation's effect on the game by its
 * name, and then resets the prompts.
 */
using UnityEngine;

public class SolsticeConversationManager : ConversationManager
{
    public SolsticeGameManager manager;

    public override void StartConversation(string ConversationName)
    {
        base.StartConversation(ConversationName);
        manager.inConvo = true;
    }

    public override void EndConversation()
    {
        base.EndConversation();
        DialogueText.gameObject.transform.parent.gameObject.SetActive(false);
        manager.inConvo = false;
        // After the first end, currentConv is null, so a repeated end call skips the
        // per-conversation effects.
        if (currentConv == null)
        {
            return;
        }
        //this all happens after the conversation ends
        if(currentConv.name == "Introduction")
        {
            manager.LeaveMenu();
        }
        else if(currentConv.name == "LightShop0")
        {
            Debug.Log("hi");
            // Moves gamestate from 0 to 1 while the player is still inside the Light Shop. Leaving
            // the shop later assigns 1 rather than adding to it.
            manager.gamestate++;
            manager.cactus.SetActive(true);
            manager.panelluses.SetActive(true);
        }
        else if (currentConv.name == "WaterShop1")
        {
            manager.yuzu.SetActive(true);
        }
        else if (currentConv.name == "RockShop1")
        {
            manager.hollyla.SetActive(true);
        }
        else if(currentConv.name == "EnterWoods")
        {
            manager.EnterWoods();
        }
        else if(currentConv.name == "WoodsConvo")
        {
            manager.WalkinWoods();
        }
        else if (currentConv.name == "LookAtMachinery")
        {
            manager.pc.freezeplayer = false;
        }
        else if (currentConv.name == "FindAltar")
        {
            manager.PromptText.text = "[E] enter Abandoned Altar";
        }

        // reset stuff
        manager.PromptText2.text = "[Q] Contemplate";
        // Conversations started from inside these branches must be delayed, as SolsticeGameManager
        // does with Invoke, or this line would clear them.
        currentConv = null;
        manager.PromptText.gameObject.SetActive(true);
    }
}
