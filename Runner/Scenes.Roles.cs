using UnityEngine;

// Scene 1's parts for roles, pets, fairies, shoes (roles-pets-shoes): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildRolesParts(Component uiManager)
	{
		// The role screen's models: one child a role, "1".."12" (the roles of RoleManager's config).
		var rolePanel = Panel(uiManager, "RoleUI");
		var roles = Child(rolePanel, "roles", "ChangeRolesUI");
		for (int i = 1; i <= 12; i++) Child(roles, i.ToString());
		Set(Get(rolePanel, "RoleUI"), "roles", roles);
	}
}
