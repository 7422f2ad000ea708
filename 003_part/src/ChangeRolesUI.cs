/*
 * Switches which numbered role model under this object is shown and plays its idle or sitting
 * animation. Children are looked up by name, so role id n maps to the child named n+1. The static
 * self is set in Awake so other code can reach the one live instance.
 */
using UnityEngine;

public class ChangeRolesUI : MonoBehaviour
{

	public GameObject[] guangzis;
	public GameObject guangzi;
	public static ChangeRolesUI self;
    void Awake()
    {
        self = this;
    }

	void Update()
    {

	}

	/// <summary>
	/// Hides every halo object in guangzis, then shows only child roleId+1. That child cross-fades
	/// into its idle clip, and the plain "Idle" clip is queued after it; for example, roleId 2
	/// activates child "3" and tries clip "Idle3".
	/// </summary>
	public void StandAnim(int roleId = 0)
	{
		foreach (GameObject g in guangzis)
		{
			if (g != null)
				g.SetActive(false);
		}
        // Child names run from "1" to childCount, so each index i has a matching child.
        for(int i = 1; i <= this.transform.childCount; i++)
        {
            GameObject t = this.transform.FindChild(i.ToString()).gameObject;
            if (i == roleId+1)
            {
                t.SetActive(true);
            }
            else
            {
                t.SetActive(false);
            }
        }
        GameObject tempGo = this.transform.FindChild((roleId+1).ToString()).gameObject;
        // This checks the role id stored in RoleManager, not the roleId argument. When that id is
        // above zero, the numbered clip is used only if the child's Animation component has it.
        if (RoleManager.self.roleId > 0)
        {
            if (tempGo.animation["Idle"+(roleId+1)] != null)
            {
                tempGo.animation.CrossFade("Idle"+(roleId+1));
            }
        }
        else
        {   
            tempGo.animation.CrossFade("Idle");
        }
        // Queued after the cross-fade so that the model settles into the generic idle loop.
        tempGo.animation.PlayQueued("Idle");
        
        // Role 11 (child "12") also turns on its "bianpao" child and plays the animation of the
        // same name.
        if (roleId == 11)
        {
            GameObject nose = tempGo.transform.FindChild("bianpao").gameObject;
            if (nose != null)
            {
                if (nose.animation != null)
                {
                    nose.SetActive(true);
                    nose.animation.Play("bianpao");
                }
            }
        }
	}

    /// <summary>
    /// Turns on the halo for role id and, if child id+1 has a "Sit" clip with that number,
    /// cross-fades into it; for example, id 0 uses child "1" and clip "Sit1".
    /// </summary>
    public void PlayIdle(int id = 0)
    {
       
        if (guangzis[id]!=null)
            guangzis[id].SetActive(true);

        if (this.transform.FindChild(""+(id+1)).animation["Sit" + (id+1)] != null)
        {
            Debug.Log("PlayIdle");
            Debug.Log(id);
            
            this.transform.FindChild((id+1).ToString()).animation.CrossFade("Sit" + (id + 1));
        }
    }
}
