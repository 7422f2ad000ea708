/*
 * Drives a horizontal pet carousel whose slots sit DeltaMove apart on x. Hatched pets get models
 * loaded through NetLoader and placed by OnGetModel. Unhatched pets show a jianyingPets renderer
 * with a texture from Resources. last and next change the selection, and when they pass an end
 * they move the opposite end's slot across and rotate petsList, so the row wraps. PetModels then
 * tweens the whole row by one slot. isClickable locks further moves for one second. OnDisable
 * destroys the loaded models, so each enable loads them again on demand.
 */
using System;
using System.Collections;
using UnityEngine;

public class FairyUI : MonoBehaviour
{
    public static FairyUI self;
    public GameObject petPanel;
    public GameObject coinGroup;
    public GameObject diamondGroup;
    public UILabel skillLabel1;
    public GameObject coinPrice;
    public GameObject diamondPrice;
    public UILabel nameLabel;

    public GameObject ShowPetBtn;

    Transform[] pets;
    /// <summary>
    /// Indexes whose model request is in flight, so CheckPet does not start a second load before
    /// OnGetModel fills the slot.
    /// </summary>
    System.Collections.Generic.HashSet<int> loadingPets = new System.Collections.Generic.HashSet<int>();
    int curSelectPet = 0;
    Transform[] jianyingPets;
    PetInfo curPetInfo;
    public Transform petParentTrans;
    PetEggManager petEggManager;
    /// <summary>
    /// Slot indexes in on-screen left-to-right order; last and next rotate this list to keep the
    /// carousel wrapping.
    /// </summary>
    public System.Collections.Generic.List<int> petsList;
    public GameObject hideBtn, showBtn;
    public GameObject nextBtn,lastBtn;

    void OnEnable()
    {
        petEggManager = PetEggManager.GetInstance();
        self = this;
        pets = FairyManager.self.pets;
        jianyingPets = FairyManager.self.jianyingPets;
        petParentTrans.gameObject.SetActive(true);
        petsList.Clear();
        // Places each jianyingPets entry DeltaMove apart on x, for example index 3 at 24000 with
        // the default 8000, and resets petsList to ascending order to match.
        for (int i = 0, count = FairyManager.self.pets.Length; i < count; i++)
        {
            FairyManager.self.jianyingPets[i].localPosition = new Vector3(i * DeltaMove, FairyManager.self.jianyingPets[i].localPosition.y, FairyManager.self.jianyingPets[i].localPosition.z);
            petsList.Add(i);
        }

         // Only the selected pet is loaded here; CheckPet loads the others as last and next reach
         // them.
         curSelectPet = FairyManager.self.getCurPet();
        CheckPet(curSelectPet);
        curPetInfo = FairyManager.self.petInfos[curSelectPet];
        updatePetInfo();
    }

    void OnDisable()
    {
        loadingPets.Clear();
        // Destroys the loaded models so that their slots compare equal to null afterwards and
        // CheckPet requests them again on the next enable. It also hides the silhouette renderers
        // and clears their textures so they are set again.
        for (int i = 0, count = FairyManager.self.pets.Length; i < count; i++)
        {
            if (FairyManager.self.pets[i] != null)
            {
                Destroy(FairyManager.self.pets[i].gameObject);
            }

            FairyManager.self.jianyingPets[i].renderer.enabled = false; // 默认隐藏鉴赏模式宠物模型；
            FairyManager.self.jianyingPets[i].renderer.material.mainTexture = null;
        }
    }

    private void OnGetModel(string modelId, GameObject model)
    {
        // The slot is the last character of the text before the first '_' in modelId, minus one.
        // For example, a first segment ending in 3 gives slot 2 at x = 2 * 8000 = 16000.
        string[] idNum = modelId.Split('_');
        int num = int.Parse((idNum[0]).ToString().Substring((idNum[0]).ToString().Length-1,1));

        model.transform.parent = petParentTrans;
        // The pet7 clone gets its own height and rotation; other models use y -24 and a 180-degree
        // turn.
        if (model.name == "pet7(Clone)")
        {
            model.transform.localPosition = new Vector3((num - 1) * DeltaMove, -15, 211);
        }
        else
            model.transform.localPosition = new Vector3((num - 1) * DeltaMove, -24, 211);

        if (model.name == "pet7(Clone)")
        {
            model.transform.localRotation = Quaternion.Euler(0, -120, 0);
        }
        else
        model.transform.localRotation = Quaternion.Euler(0, 180, 0);

        model.transform.localScale = Vector3.one;

        BearUIManager.getInstance().mInf.ChangeLayer(model.transform, "Pet");

        FairyManager.self.pets[num - 1] = model.transform;
        loadingPets.Remove(num - 1);

        // At horseChangeLevel or above, compared against the displayed level (zero-based level +
        // 1), every inactive child of the pet7 model is switched on.
        if (model.name == "pet7(Clone)" && (petEggManager.GetPetEgg("7").level + 1)  >= FairyManager.self.horseChangeLevel)
        {
            for (int i = 0; i < model.transform.childCount; i++)
            {
                if(!model.transform.GetChild(i).gameObject.activeSelf) model.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        
    }

    private void CheckPet(int petId)
    {
        // A hatched pet's model is requested only while its slot is empty and not already loading.
        // An unhatched pet's silhouette texture is set only while it is still empty.
        if (petEggManager.GetPetEgg((petId + 1).ToString()).is2Hatched == 1) // 模型已经买下。
        {
            if (FairyManager.self.pets[petId] == null && !loadingPets.Contains(petId))
            {
                loadingPets.Add(petId);
                GameObject model = new GameObject();
                model.AddComponent<NetLoader>();
                model.GetComponent<NetLoader>().getModel(petEggManager.GetPetEgg((petId + 1).ToString()).petModelId,
                    petEggManager.GetPetEgg((petId + 1).ToString()).petVersion, OnGetModel);
            }
        }
        else
        {
            if (FairyManager.self.jianyingPets[petId].renderer.material.mainTexture == null)
            {
                FairyManager.self.jianyingPets[petId].renderer.enabled = true;
                FairyManager.self.jianyingPets[petId].renderer.material.mainTexture = Resources.Load("PetEggs/petjianying" + (petId + 1)) as Texture;
            }
        }
    }

    public void OnClose()
    {
        // Ignored while a carousel move is locked.
        if (!isClickable)
            return;
        petParentTrans.gameObject.SetActive(false);
        UIManager.self.ShowPanel(UIManager.self.FairyInfoUI, false);
    }

    void OnPet()
    {
        UIManager.self.ShowPanel(UIManager.self.FairyInfoUI, false);
        UIManager.self.ShowPanel(UIManager.self.NewPetUI, true);
        UIManager.self.NewPetUI.SendMessage("showPageById", curSelectPet + 1,SendMessageOptions.DontRequireReceiver);
    }

    public Vector3[] petPos;
    public Vector3[] petScale;

    public int DeltaMove = 8000;

    void Awake()
    {
    }

    public void onShowClick()
    {
        // level is zero-based, so this requires displayed level 2. Every pet is hidden first,
        // leaving the selected one as the only visible pet.
        if (petEggManager.GetPetEgg((curSelectPet + 1).ToString()).level < 1)
        {
            UIManager.self.showAlertTip("需要宠物升到2级!", 3.3f);
            return;
        }

        for (int i = 0; i < pets.Length; i++)
        {
            FairyManager.self.setPetVisible(i, false);
        }

        FairyManager.self.setPetVisible(curSelectPet, true);

        RoleUI.self.OnChangePetVisible();

        updatePetInfo();
    }

    public void onHideClick()
    {
        FairyManager.self.setPetVisible(curSelectPet, false);

        RoleUI.self.OnChangePetVisible();

        updatePetInfo();
    }

    public void onBuyClick()
    {
        // The payment id depends only on whether the first pet is selected.
        PaymentManagerDemo.instance.onPayEquips(curSelectPet == 0 ? 807: 808, false);
    }

    public void onBuyPetSuccess(int id)
    {
        FairyManager.self.unLockPet(id);
        updatePetInfo();
    }

    void updatePetInfo()
    {
        nameLabel.text = petEggManager.GetPetEgg((curSelectPet + 1).ToString()).name;
        string defend;
        string fly;
        string drop;
        string revive;
        string gold;
        string score;
        PetEggNode pen = petEggManager.GetPetEgg((curSelectPet + 1).ToString());


        // Each line appears only when its stat applies, using the same rules as
        // FairyManager.OnChangePetVisible. Gold and score print (stat + level) as a percent, so
        // gold 5 at level 2 shows 7%, matching a coinAdd of 0.07.
        if (pen.defend == 0)
            defend = "";
        else
            defend = "抵挡一次受伤\n";

        if (pen.fly == 1)
        {
            if (pen.flyLevel <= pen.level + 1)
            {
                fly = "开场飞行效果\n";
            }
            else
            {
                fly = "";
            }
        }
        else
            fly = "";

        if (pen.boxdrop == 1)
        {
            if (pen.dropBoxLevel <= pen.level + 1)
            {
                drop = "宝箱掉落效果\n";
            }
            else
            {
                drop = "";
            }
        }
        else
            drop = "";

        if (pen.revive == 0)
            revive = "";
        else
            revive = "免费复活一次\n";

        if (pen.gold == 0)
            gold = "";
        else
            gold = "金币加成" + (pen.gold + pen.level) + "%\n";

        if (pen.score == 0)
            score = "";
        else
            score = "积分加成" + (pen.score + pen.level) + "%";

        skillLabel1.text = (defend + fly + drop + revive + gold + score);



        bool hasPet = FairyManager.self.isHasPet(curSelectPet);

        // Hatched pets get the show or hide button that matches their visibility; unhatched pets
        // get ShowPetBtn instead.
        if (petEggManager.GetPetEgg((curSelectPet + 1).ToString()).is2Hatched == 1)
        {
            bool becutie = FairyManager.self.getPetVisible(curSelectPet);

            showBtn.SetActive(!becutie);
            hideBtn.SetActive(becutie);
            ShowPetBtn.SetActive(false);
        }
        else
        {
            hideBtn.SetActive(false);
            showBtn.SetActive(false);
            ShowPetBtn.SetActive(true);
        }

        // Only an owned pet is saved as the current pet, so browsing unowned pets leaves the saved
        // choice unchanged.
        if (FairyManager.self.isHasPet(curSelectPet))
            FairyManager.self.saveCurPet(curSelectPet);
    }

    void changePet()
    {

    }

    bool isClickable = true;

    public void last()
    {
        // The flag stays false until setClickable releases it one second later.
        if (isClickable)
            isClickable = false;
        else
            return;

        if (pets == null) return;
        if (pets.Length == 0) return;
        if (petsList == null) return;
        if (petsList.Count == 0) return;
        int jian;
        // Moves left with wrap-around: from index 0 the target is the last index.
        if (curSelectPet > 0)
        {
            jian = curSelectPet - 1;
        }
        else
        {
            jian = pets.Length - 1;
        }

        CheckPet(jian);

        // When the current pet is the leftmost slot, the rightmost slot moves to its left. Its
        // model shifts by DeltaMove * pets.Length, and its jianyingPets entry goes to head x -
        // DeltaMove. For example, with 4 pets, petsList [0,1,2,3] and pet 0 selected, pet 3's
        // entry goes to -8000 and the list becomes [3,0,1,2].
        if (curSelectPet == petsList[0])
        {
            int head = petsList[0];
            int tail = petsList[petsList.Count - 1];
            if (petEggManager.GetPetEgg((tail + 1).ToString()).is2Hatched == 1 && pets[tail] != null)
            {
                pets[tail].transform.localPosition = new Vector3(pets[tail].transform.localPosition.x - DeltaMove * pets.Length, pets[tail].transform.localPosition.y, pets[tail].transform.localPosition.z);
            }
            jianyingPets[tail].transform.localPosition = new Vector3(jianyingPets[head].transform.localPosition.x - DeltaMove, jianyingPets[tail].transform.localPosition.y, jianyingPets[tail].transform.localPosition.z);
            petsList.Insert(0, tail);
            petsList.RemoveAt(petsList.Count - 1);
        }

        curSelectPet = jian;

        if (FairyManager.self.isHasPet(curSelectPet))
            FairyManager.self.saveCurPet(curSelectPet);

        PetModels.self.Last();

        StartCoroutine(setClickable());
        updatePetInfo();
    }

    public void next()
    {
        if (isClickable)
            isClickable = false;
        else
            return;

        if (pets == null) return;
        if (pets.Length == 0) return;
        if (petsList == null) return;
        if (petsList.Count == 0) return;

        int jian;
        if (curSelectPet < pets.Length - 1)
        {
            jian = curSelectPet + 1;
        }
        else
        {
            jian = 0;
        }

        CheckPet(jian);

        // Mirror of last: at the rightmost slot the leftmost slot moves past it. For example,
        // [0,1,2,3] with pet 3 selected puts pet 0's entry at 24000 + 8000 = 32000 and gives
        // [1,2,3,0].
        if (curSelectPet == petsList[petsList.Count - 1])
        {
            int head = petsList[0];
            int tail = petsList[petsList.Count - 1];
            if (petEggManager.GetPetEgg((head + 1).ToString()).is2Hatched == 1 && pets[head] != null)
            {
                pets[head].transform.localPosition = new Vector3(pets[head].transform.localPosition.x + DeltaMove * pets.Length, pets[head].transform.localPosition.y, pets[head].transform.localPosition.z);
            }
            jianyingPets[head].transform.localPosition = new Vector3(jianyingPets[tail].transform.localPosition.x + DeltaMove, jianyingPets[head].transform.localPosition.y, jianyingPets[head].transform.localPosition.z);
            petsList.Add(petsList[0]);
            petsList.RemoveAt(0);
        }
        curSelectPet = jian;

        if (FairyManager.self.isHasPet(curSelectPet))
            FairyManager.self.saveCurPet(curSelectPet);

        // PetModels slides the whole row by one DeltaMove so the new slot takes the old one's
        // place on screen.
        PetModels.self.Next();

        StartCoroutine(setClickable());
        updatePetInfo();
    }

    IEnumerator setClickable()
    {
        yield return new WaitForSeconds(1);
        isClickable = true;
    }

}
