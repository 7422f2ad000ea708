/*
 * Shows a shortfall message from CompetitionUI.isCanJoin and, on confirm, starts a payment. Show
 * records the condition type, amount and charge id, and OnSure picks the payment id from that
 * type.
 */
using BearUI;
using UnityEngine;

public class ConditionShowUI : MonoBehaviour
{
    public UILabel tipLabel;
    private int mchargeId;
    private int mcount;
    private int mType;
	public void Show(string tip,int type,int count,int chargeID)
    {
        tipLabel.text = tip;
        mType = type;
        switch (type)
        {
            case 2:
            case 3:
            case 4:
                mchargeId = chargeID;
                mcount = count;
                break;
            case 8:
                mcount = count;
                // For a pet egg condition the charge id is always 409, whatever chargeID was
                // passed.
                mchargeId = 409;
                break;
        }
        UIManager.self.ShowPanel(gameObject, true);
    }
    public void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }

    public void OnSure()
    {
        UIManager.self.ShowPanel(gameObject, false);
        switch (mType)
        {
            case 2:
            case 3:
                PaymentManagerDemo.instance.onPayEquips(mchargeId, false);
                break;
            case 4:
                // The payment id is 600 plus the role number, with one id skipped from role 4
                // onward. For example, 3 gives 603 and 4 gives 605.
                if (mcount < 4)
                {
                    PaymentManagerDemo.instance.onPayEquips(600 + mcount, false);
                }
                else
                {
                    PaymentManagerDemo.instance.onPayEquips(600 + mcount + 1, false);
                }
                break;
            case 8:
                // The pet purchase needs PetUI. Without it, the dialog closes and no payment
                // starts.
                if (PetUI.self == null)
                    return;
                PetEggNode pet = PetEggManager.GetInstance().GetPetEgg((mcount).ToString());
                string[] priceInf = WordConfig.getAwardSpriteNameAndCount("1_" +pet.price);
                // Before paying, PetUI is told the price type (the first field of the egg's price)
                // and the amount parsed by getAwardSpriteNameAndCount.
                PetUI.self.buyPetType = int.Parse((pet.price).Split('_')[0]);
                PetUI.self.buyPetNum = int.Parse(priceInf[1]);
                PaymentManagerDemo.instance.onPayEquips(409, false);
                break;
        }
    }
}
