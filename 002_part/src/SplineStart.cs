/*
 * Acts once per enable when the player enters: it aligns the player to this trigger's pose, passes
 * isSpline and splineCtrl to the player, and asks MapManager to change map by the parent's name.
 * It skips all of this if MapManager reports that map as already generated.
 */
using UnityEngine;

public class SplineStart : MonoBehaviour
{
    public SplineController splineCtrl;
    public bool isSpline;

    void Start()
    {
    }

    void OnDisable()
    {
        // Removes a fourth underscore segment, so "a_b_c_d" becomes "a_b_c_" after the join and
        // then "a_b_c" once the last character is dropped.
        var names = transform.parent.name.Split('_');
        if (names.Length == 4)
        {
            names[3] = "";
            var str = string.Join("_", names);
            str = str.Substring(0, str.Length - 1);			
            transform.parent.name = str;
        }
    }

    void OnEnable()
    {
        isTriggerOver = false;
        collider.enabled = true;
    }

    private bool isTriggerOver = false;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (MapManager.self.isGeneredCurMap(transform.parent.name))
                return;
            if (isTriggerOver)
                return;
            isTriggerOver = true;
            PlayerControl.self.transform.rotation = transform.rotation;
            PlayerControl.self.SetSplineController(isSpline, splineCtrl);
            PlayerControl.self.AdjustPlayerPos(transform.position);
            MapManager.self.ChangeMap(transform.parent.name, 1);

            collider.enabled = false;
        }
    }
}
