using UnityEngine;

/// <summary>
/// Whether a dead run may be handed on to another role, which role, and that role's model.
/// </summary>
public class DeathRelayData
{
	public bool isCanRelay;
	public int relayRoleId;
	public GameObject relayModel;
}
