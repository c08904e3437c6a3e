/*
 * Drives the player customization screen: choosing which look to edit, renaming, picking one of
 * four player models and leaving the screen. Each edit choice sets
 * editPlayerMenuListener.customMenuState before swapping in the next menu prefab, so the edit menu
 * reads the state set here. Start records the selected team so that doneButtonClicked can reset
 * world-cup and sudden-death progress if the team changed.
 */
using System;
using UnityEngine;

public class playerCustomizationSelectionmenu : MonoBehaviour {
    
    // Use this for initialization
    public UILabel playerName;
    /// <summary>
    /// Team index captured in Start and compared with the saved team in doneButtonClicked.
    /// </summary>
    private int indexOfTeam;
    void Start () {
        GameConstants.loadMySelectedTeam();
        ControllerScript.team1 = GameConstants.mySelectedTeam;
        MenuManager.state = MenuManager.MenuState.PLAYER_CUSTOM_MENU;
        
        playerName.text = GameConstants.getPlayerName();
        
        indexOfTeam = GameConstants.mySelectedTeam;

        GameConstants.UserPlayed();

        // The home and settings buttons stay disabled while this screen is open; doneButtonClicked
        // turns them back on.
        if (GameObject.FindGameObjectWithTag("Header") != null) {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().disableHomeButton();
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().disableSettingButton();
        }
        editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.MAIN_CUSTOMMENU_STATE;
    }
    
    // Update is called once per frame
    void Update () {
    }
    
    public void selectGlovesMenu() {
        editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.GLOVE_MENU;
        OpenPlayerEditMenu();
    }
    
    public void selectBeardMenu() {
        editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.BEARD_MENU;
        OpenPlayerEditMenu();
    }
    
    public void selectMoustacheMenu() {
        editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.MOUSTACHE_MENU;
        OpenPlayerEditMenu();
    }
    
    public void selectHairStyleMenu() {
        editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.HAIR_MENU;
        OpenPlayerEditMenu();
    }
    
    public void selectBodyStyleMenu() {
        editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.SKIN_MENU;
        OpenPlayerEditMenu();
    }
    
    public void selectShortsStyleMenu() {
        editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.SHORTS_MENU;
        OpenPlayerEditMenu();
    }
    
    public void selectShoesStyleMenu() {
        editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.SHOES_MENU;
        OpenPlayerEditMenu();
    }
    
    public void selectTattooStyleMenu() {
        editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.TATTOO_MENU;
        OpenPlayerEditMenu();
    }
    
    public void OpenPlayerEditMenu() {
        // Swaps screens by instantiating the next menu from Resources and destroying this menu's
        // whole root object.
        Instantiate(Resources.Load("Menus/PostCustomizationMenu"));
        Destroy(transform.root.gameObject);
    }
    
    public void PlayerNameEditMenu() {
        Instantiate(Resources.Load("Menus/PlayerProfileMenu"));
        Destroy(transform.root.gameObject);
    }
    
    public void doneButtonClicked() {
        // Until the Tutorial item is unlocked, the player is sent into the tutorial instead of a
        // menu; the team save and header reset below happen either way.
        if (GameConstants.isItemUnlocked("Tutorial")) {
            // Returns to the versus screen when customization was entered from it, and otherwise
            // to the main menu.
            if (MenuManager.subState == MenuManager.SubMenuState.VERSUS) {
                Instantiate(Resources.Load("SubMenus/VersusMenu3d"));
                Destroy(transform.root.gameObject);
            } else {
                MenuManager.state = MenuManager.MenuState.MAIN_MENU;
                Instantiate(Resources.Load("Menus/MainMenu"));
                Destroy(transform.root.gameObject);
            }
        } else {
            //tutorial must be completed here before doing anything else
            GameConstants.getSystemLanguage();			
			ControllerScript.displayTutorial();
        }
        GameConstants.saveMySelectedTeam();
        // Switching teams, say from 2 in Start to 5 now, resets the world-cup and sudden-death
        // statics; saving the same team again keeps them.
        if (indexOfTeam!=GameConstants.mySelectedTeam) {
            GameConstants.wcQuitAndResetStaticVariables();
            GameConstants.SuddenDeathQuitAndResetStaticVariables();
        }
        GameObject headerRef = GameObject.FindGameObjectWithTag("Header");
        if(headerRef!=null) {
            HeaderMenuListener headerScript = headerRef.GetComponent<HeaderMenuListener>();
            headerScript.updateCoins();
            headerScript.enableHomeButton();
            headerScript.enableSettingButton();
        }
    }
    
    void OnClick() {
        if (gameObject.name.Equals("buttonName")) {
        }
    }
    
    public void Player1() {
        // Each PlayerN stores 1 to 4 under the SelectedPlayer preference before rebuilding the
        // preview model.
        PlayerPrefs.SetInt("SelectedPlayer",1);
        reInstantiatePlayer();
    }
    
    public void Player2() {
        PlayerPrefs.SetInt("SelectedPlayer",2);
        reInstantiatePlayer();
    }
    
    public void Player3() {
        PlayerPrefs.SetInt("SelectedPlayer",3);
        reInstantiatePlayer();
    }
    
    public void Player4() {
        PlayerPrefs.SetInt("SelectedPlayer",4);
        reInstantiatePlayer();
    }
    
    private void reInstantiatePlayer() {
        Destroy(GameObject.FindGameObjectWithTag("MyPlayer"));
        // Destroy is deferred to the end of the frame, so the new model is created 0.1 s later,
        // after the old MyPlayer object is gone.
        Invoke("instantiatePlayer",0.1f);
    }
    
    private void instantiatePlayer() {
        GameObject newPlayer = Instantiate(Resources.Load("Prefabs/Player_Menu")) as GameObject;
        // The new preview is spun a full turn about its y axis with iTween.
        iTween.RotateAdd(newPlayer,iTween.Hash("y",360,"Time",4f));
        // Cancels any spawns still queued, so two PlayerN taps within 0.1 s produce a single
        // model.
        CancelInvoke("instantiatePlayer");
    }
}
