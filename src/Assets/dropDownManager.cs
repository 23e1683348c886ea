/*
 * Links a UI Dropdown to one alarm setting in the save data. setParam chooses the index no and the
 * array no2, and OnValueChanged stores the selected option index there.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropDownManager : MonoBehaviour
{
    public int no;
    public int no2;

    void Start()
    {

    }

    public void setParam(int wno, int wno2)
    {
        no = wno;
        no2 = wno2;
    }


    void Update()
    {
        // Unity's Dropdown creates the "Dropdown List" child only while the list is open, so the
        // child is checked every frame and moved to the Info sorting layer.
        if (transform.FindChild("Dropdown List") != null)
        {
            if (transform.FindChild("Dropdown List").GetComponent<Canvas>().sortingLayerName != "Info")
            {
                transform.FindChild("Dropdown List").GetComponent<Canvas>().sortingLayerName = "Info";
            }
        }


    }

    public void OnValueChanged(Dropdown result)
    {
        // no2 values 0 to 3 select alerm_time_1, alerm_time_2, alerm_kbn or alerm_alerm. For
        // example, no 2 with no2 1 writes alerm_time_2[2]; any other no2 value stores nothing.
        if (no2 == 0)
        {
            BattleManager.getInstance().getSaveData().alerm_time_1[no] = result.value;
        }
        else if (no2 == 1)
        {
            BattleManager.getInstance().getSaveData().alerm_time_2[no] = result.value;
        }
        else if (no2 == 2)
        {
            BattleManager.getInstance().getSaveData().alerm_kbn[no] = result.value;
        }
        else if (no2 == 3)
        {
            BattleManager.getInstance().getSaveData().alerm_alerm[no] = result.value;

        }
    }

}
