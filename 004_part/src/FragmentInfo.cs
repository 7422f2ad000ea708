/*
 * Fills a fragment-count panel from JewelManager each time it is enabled, and routes its two
 * buttons through JewelManager.instance.jewelImpl. Label i shows the count of the JewelType whose
 * value is i under the current ActivityID, so the counts array must follow the enum order.
 * Collecting closes this panel first, then opens the missing-fragment screen.
 */
using UnityEngine;

public class FragmentInfo : MonoBehaviour {

    public UITexture[] items;
    public UILabel[] counts;


    public void OnEnable()
    {
             
        if (JewelManager.instance.isOpenActivity)
        {
            
            // The loop stops at items.Length - 2, so the last entry of items keeps the texture set
            // in the scene.
            for (int i = 0; i < items.Length - 1; i++)
            {
                items[i].mainTexture = JewelManager.instance.jewelTex[i];
            }
            for (int i = 0; i < counts.Length; i++)
            {
                counts[i].text = "x"+ JewelManager.instance.GetJewelValue((JewelType)i, JewelManager.instance.ActivityID);
                // A value below 1 turns the label red. For example, 0 shows "x0" in red and 1
                // shows "x1" in white.
                if (JewelManager.instance.GetJewelValue((JewelType)i, JewelManager.instance.ActivityID) < 1)
                {
                    counts[i].color = Color.red;
                }
                else 
                {
                    counts[i].color = Color.white;                    
                }
            }
        }
        else 
        {
            for (int i = 0; i < counts.Length; i++)
            {
                counts[i].text = "x"+ JewelManager.instance.GetJewelValue((JewelType)i, JewelManager.instance.ActivityID);
                if (JewelManager.instance.GetJewelValue((JewelType)i, JewelManager.instance.ActivityID) < 1)
                {
                    counts[i].color = Color.red;
                }
                else 
                {
                    counts[i].color = Color.white;                    
                }
            }
        }
       
    }

    public void OnClose()
    {        
        JewelManager.instance.jewelImpl.CloseFragmentInfoUI();        
    }

    public void OnCollection()
    {
        OnClose();
        JewelManager.instance.jewelImpl.ShowLackFragmentUI();
    }

}
