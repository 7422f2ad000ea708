/*
 * Holds a status plus redeemed items, each with type, good id and count.
 */
using UnityEngine;

public class AldeniaCDKey{
	public int status = -1;
	public AldeniaCDKeyItem[] items = null;
}

public class AldeniaCDKeyItem{
	public int type = -1;
	public int goodId = -1;
	public int num = -1;
}
