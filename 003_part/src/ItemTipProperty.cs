/*
 * Opens the item tip whose name matches this object's type code when the object is clicked.
 */
using UnityEngine;

public class ItemTipProperty : MonoBehaviour {
	public int type = 0;
	
	void onMouseClick() {
		ItemTipUI.ItemNameType str;
		// Types 0 to 3 share the puzzle tip and 9 to 11 share the ticket tip. Types 6 to 8,
		// negative values and values above 14 return without showing any tip.
		switch(type) {
		case(0):
		case(1):
		case(2):
		case(3):
            str = ItemTipUI.ItemNameType.ItemName_PUZZLE;
			break;
		case(4):
            str = ItemTipUI.ItemNameType.ItemName_MELON;
			break;
		case(5):
            str = ItemTipUI.ItemNameType.ItemName_PEACH;
			break;
		case(9):
		case(10):
		case(11):
            str = ItemTipUI.ItemNameType.ItemName_TICKET;
			break;
		case(12):
            str = ItemTipUI.ItemNameType.ItemName_ACTIVITY;
			break;
        case (13):
            str = ItemTipUI.ItemNameType.ItemName_APPLE;
			break;
		case(14):
            str = ItemTipUI.ItemNameType.ItemName_SWEAT;
            break;
		default:
			return;
		}
		UIManager.self.itemTipUI.show(str);
	}

	void Start () {

	}
	
	void Update () {
	
	}
}
