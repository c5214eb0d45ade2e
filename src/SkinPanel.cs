/*
 * Drives a cat collection screen. It paints each cat's thumbnail and selection marker from
 * GameSettings.Instance.CatInfoList and opens a detail popup (Choose) when a cat is clicked. From
 * there the player can buy a locked cat with stars or make an owned cat the current one.
 * SelectedId mirrors GameSettings.Instance.SelectedId, and every change to the list, the star
 * total or the dark flag is written back with SaveToJSON. onSkinClick adds button listeners each
 * time it opens the popup, and onMaskClick removes them when it closes, so the two stay paired.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class SkinPanel : UIBase
{

    public string SavedSettingsPath
    {
        get { return Path.Combine(Application.persistentDataPath, "Game-settings.json"); }
    }

    /// <summary>
    /// Index into CatInfoList of the cat marked selected. It is kept equal to
    /// GameSettings.Instance.SelectedId so the previous choice can be cleared when a new one is
    /// made.
    /// </summary>
    public int SelectedId;
    public GameObject Cats, Status, Choose;
    /// <summary>
    /// CatSprites holds two sprites per cat, starting from cat 1: locked, then unlocked. CatHeaders
    /// is indexed by cat index, and entry 9 is the header for any locked cat.
    /// </summary>
    public Sprite[] CatSprites, CatHeaders;
    public Sprite[] LightBt;
    public Sprite[] LockImage;
    /// <summary>
    /// Animator trigger names for the unlock animation, one per cat index from 0 to 8.
    /// </summary>
    private string[] Trigger = { "0", "1", "2", "3", "4", "5", "6", "7", "8" };

    private void Start()
    {
        SelectedId = GameSettings.Instance.SelectedId;
    }

    public override void Appear()
    {
        onCatImageShow();
        base.Appear();
        // The entry value 1 is used for light mode and 2 for dark mode. In dark mode the dark bool
        // is also set, and the toggle (child 1) gets LightBt[1] instead of LightBt[0].
        if (GameSettings.Instance.isDark == false)
        {
            transform.GetChild(1).GetComponent<Image>().sprite = LightBt[0];
            GetComponent<Animator>().SetInteger("entry", 1);
        }
        else
        {
            transform.GetChild(1).GetComponent<Image>().sprite = LightBt[1];
            GetComponent<Animator>().SetBool("dark", true);
            GetComponent<Animator>().SetInteger("entry", 2);
        }

    }

    public override void DisAppear()
    {
        GetComponent<Animator>().SetInteger("entry", 0);
        base.DisAppear();
    }

    public override void OnAppear()
    {
        base.OnAppear();
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    /// <summary>
    /// Repaints the grid so it matches CatInfoList; it is called on Appear and after every change
    /// of selection.
    /// </summary>
    public void onCatImageShow()
    {
        //图鉴界面默认图片显示
        for (int i = 1; i < GameSettings.Instance.CatInfoList.Count; i++)
        {
            // Entry 0 is skipped. Cat i uses Images[i] under Cats, with sprite (i-1)*2 when locked
            // or (i-1)*2+1 when unlocked; for example, cat 3 gets sprite 4 or 5.
            if (GameSettings.Instance.CatInfoList[i].Locked == true)
                Cats.GetComponentsInChildren<Image>()[i].sprite = CatSprites[(i - 1) * 2];
            else
                Cats.GetComponentsInChildren<Image>()[i].sprite = CatSprites[(i - 1) * 2 + 1];
        }
        // This loop starts at 0, so Status needs one Image per cat including cat 0. Only the
        // selected cat's marker stays enabled.
        for (int i = 0; i < GameSettings.Instance.CatInfoList.Count; i++)
        {
            if (GameSettings.Instance.CatInfoList[i].selected == true)
                Status.GetComponentsInChildren<Image>()[i].enabled = true;
            else
                Status.GetComponentsInChildren<Image>()[i].enabled = false;
        }
    }

    /// <summary>
    /// Fills the Choose popup for the clicked cat. Locked cats below index 6 show a price and an
    /// unlock button, while locked cats from 6 on show LockImage[index - 6] instead (cat 7 gets
    /// LockImage[1]). Unlocked cats show either the selected mark (child 6) or an active select
    /// button (child 4).
    /// </summary>
    public void onSkinClick(int index)
    {

        // Child 10 of the panel is shown only in dark mode; onMaskClick hides it again.
        if (GameSettings.Instance.isDark == false)
            transform.GetChild(10).gameObject.SetActive(false);
        else
            transform.GetChild(10).gameObject.SetActive(true);

        // Clears what a previous unlock animation left behind: children 7 and 8 off, and the
        // header image (child 5) back on.
        Choose.transform.GetChild(7).gameObject.SetActive(false);
        Choose.transform.GetChild(8).gameObject.SetActive(false);
        Choose.transform.GetChild(5).GetComponent<Image>().enabled = true;

        if (GameSettings.Instance.CatInfoList[index].Locked == true)
        {
            Choose.GetComponentsInChildren<Image>()[5].sprite = CatHeaders[9];
            Choose.GetComponentInChildren<Text>().text = "???";

            Choose.transform.GetChild(2).GetComponent<Image>().enabled = true;
            Choose.transform.GetChild(6).gameObject.SetActive(false);
            Choose.transform.GetChild(4).GetComponent<Image>().enabled = false;
            Choose.transform.GetChild(4).GetComponent<Button>().interactable = false;

            if (index < 6)
            {
                Choose.transform.GetChild(10).GetComponent<Image>().enabled = false;
                Choose.transform.GetChild(2).GetComponentInChildren<Text>().enabled = true;
                Choose.transform.GetChild(2).GetComponentInChildren<Text>().text = GameSettings.Instance.CatInfoList[index].price.ToString() + " X";
                Choose.transform.GetChild(3).GetComponent<Image>().enabled = true;
                Choose.transform.GetChild(3).GetChild(0).gameObject.SetActive(true);
                Choose.transform.GetChild(3).GetComponent<Button>().interactable = true;
                // A listener is added on every open. onMaskClick removes them all on close;
                // otherwise a click would also run the handlers from earlier openings.
                Choose.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(delegate { AudioManager.Instance().PlaySound((int)Audio.btn); onUnlockClick(index); });
            }
            else
            {
                Choose.transform.GetChild(10).GetComponent<Image>().sprite = LockImage[index - 6];
                Choose.transform.GetChild(10).GetComponent<Image>().enabled = true;
                Choose.transform.GetChild(2).GetComponent<Image>().enabled = false;
                Choose.transform.GetChild(2).GetComponentInChildren<Text>().enabled = false;
                Choose.transform.GetChild(3).GetComponent<Image>().enabled = false;
                Choose.transform.GetChild(3).GetComponent<Button>().interactable = false;
                Choose.transform.GetChild(3).GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            Choose.GetComponentsInChildren<Image>()[5].sprite = CatHeaders[index];
            Choose.GetComponentInChildren<Text>().text = GameSettings.Instance.CatInfoList[index].Name;

            Choose.transform.GetChild(10).GetComponent<Image>().enabled = false;
            Choose.transform.GetChild(2).GetComponent<Image>().enabled = false;
            Choose.transform.GetChild(2).GetComponentInChildren<Text>().enabled = false;
            Choose.transform.GetChild(3).GetComponent<Image>().enabled = false;
            Choose.transform.GetChild(3).GetComponent<Button>().interactable = false;
            Choose.transform.GetChild(3).GetChild(0).gameObject.SetActive(false);

            if (GameSettings.Instance.CatInfoList[index].selected == true)
            {
                Choose.transform.GetChild(6).gameObject.SetActive(true);
                Choose.transform.GetChild(4).GetComponent<Image>().enabled = false;
                Choose.transform.GetChild(4).GetComponent<Button>().interactable = false;

            }
            else
            {
                Choose.transform.GetChild(4).GetComponent<Image>().enabled = true;
                Choose.transform.GetChild(4).GetComponent<Button>().interactable = true;
                Choose.transform.GetChild(6).gameObject.SetActive(false);
                Choose.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(delegate { AudioManager.Instance().PlaySound((int)Audio.btn); onSelectedCat(index); });
            }
        }
        Choose.SetActive(true);
    }

    /// <summary>
    /// Buys a locked cat. If the star total covers the price, the price is deducted (500 stars and
    /// a price of 300 leave 200). The cat is then unlocked, selected and animated, and settings are
    /// saved. Otherwise child 9 is shown until onMaskClick hides it.
    /// </summary>
    public void onUnlockClick(int index)
    {
        if (GameSettings.Instance.Data.StarAmount >= GameSettings.Instance.CatInfoList[index].price)
        {
            GameSettings.Instance.Data.StarAmount -= GameSettings.Instance.CatInfoList[index].price;

            Choose.transform.GetChild(2).GetComponent<Image>().enabled = false;
            Choose.transform.GetChild(2).GetComponentInChildren<Text>().enabled = false;
            Choose.transform.GetChild(3).GetComponent<Image>().enabled = false;
            Choose.transform.GetChild(3).GetComponent<Button>().interactable = false;
            Choose.transform.GetChild(3).GetChild(0).gameObject.SetActive(false);

            Choose.transform.GetChild(6).gameObject.SetActive(true);
            Choose.transform.GetChild(5).GetComponent<Image>().enabled = false;
            Choose.transform.GetChild(7).gameObject.SetActive(true);
            Choose.transform.GetChild(8).gameObject.SetActive(true);
            // The trigger name is the cat index as a string, so the animators on children 7 and 8
            // need a trigger for each index.
            Choose.transform.GetChild(7).GetComponent<Animator>().SetTrigger(Trigger[index]);
            Choose.transform.GetChild(8).GetComponent<Animator>().SetTrigger(Trigger[index]);
            Choose.GetComponentInChildren<Text>().text = GameSettings.Instance.CatInfoList[index].Name;
            GameSettings.Instance.CatInfoList[index].Locked = false;
            // The old SelectedId must be cleared before it is reassigned below. Reading it
            // afterwards would clear the new cat instead of the old one.
            GameSettings.Instance.CatInfoList[index].selected = true;
            GameSettings.Instance.CatInfoList[SelectedId].selected = false;
            SelectedId = index;
            GameSettings.Instance.SelectedId = SelectedId;
            onCatImageShow();
            // GameObject.Find only finds active objects, so the StarPanel object must be active
            // for the counter to update.
            GameObject.Find("StarPanel").GetComponentInChildren<Text>().text = GameSettings.Instance.Data.StarAmount.ToString();
            GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        }
        else
        {
            Choose.transform.GetChild(9).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Makes an unlocked cat the current one. The select button is swapped for the selected mark,
    /// the flag moves from SelectedId to index, the markers are repainted and settings are saved.
    /// </summary>
    public void onSelectedCat(int index)
    {
        Choose.transform.GetChild(6).gameObject.SetActive(true);
        Choose.transform.GetChild(4).GetComponent<Image>().enabled = false;
        Choose.transform.GetChild(4).GetComponent<Button>().interactable = false;
        GameSettings.Instance.CatInfoList[index].selected = true;
        GameSettings.Instance.CatInfoList[SelectedId].selected = false;
        SelectedId = index;
        GameSettings.Instance.SelectedId = SelectedId;
        onCatImageShow();
        GameSettings.Instance.SaveToJSON(SavedSettingsPath);
    }

    /// <summary>
    /// Closes the popup and drops the listeners that onSkinClick added. If child 8 is active, an
    /// unlock animation was shown, so both animators get the idle trigger first.
    /// </summary>
    public void onMaskClick()
    {
        Choose.transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
        Choose.transform.GetChild(4).GetComponent<Button>().onClick.RemoveAllListeners();
        if (Choose.transform.GetChild(8).gameObject.activeInHierarchy == true)
        {
            Choose.transform.GetChild(7).GetComponent<Animator>().SetTrigger("idle");
            Choose.transform.GetChild(8).GetComponent<Animator>().SetTrigger("idle");
        }
        Choose.transform.GetChild(9).gameObject.SetActive(false);
        transform.GetChild(10).gameObject.SetActive(false);
        Choose.SetActive(false);
    }

    /// <summary>
    /// Flips dark mode and saves at once. The toggle sprite and the animator's dark bool follow the
    /// new value.
    /// </summary>
    public void onDarkToggle()
    {
        AudioManager.Instance().PlaySound((int)Audio.btn);
        if (GameSettings.Instance.isDark == false)
        {
            transform.GetChild(1).GetComponent<Image>().sprite = LightBt[1];
            GetComponent<Animator>().SetBool("dark", true);
            GameSettings.Instance.isDark = true;
            GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        }
        else
        {
            transform.GetChild(1).GetComponent<Image>().sprite = LightBt[0];
            GetComponent<Animator>().SetBool("dark", false);
            GameSettings.Instance.isDark = false;
            GameSettings.Instance.SaveToJSON(SavedSettingsPath);
        }
    }

    public void onBack()
    {
        AudioManager.Instance().PlaySound((int)Audio.btn);
        DisAppear();
    }
}
