/*
 * Fills a profile screen from a player's public profile and switches among its stats, items and
 * achievements sections. ExtractPublicDataFromProfile stores the profile in SelectedProfile,
 * writes every display and passes the profile on to the three sections. Avatar, item and country
 * sprites come from Overlord.AssetDictionary, or are requested through AssetLoader with a callback
 * that runs the same lookup again. Each section button calls a ChangeProfileSectionStateTo method,
 * which sets the static CurrentProfileSection and then runs ChangeToCurrentSection to show that
 * section and hide the others. EnterViewport fills the screen again from SelectedProfile, so the
 * profile must be set before the screen enters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.renredex.goxlib.model.rummyboard;
using I2.Loc;
using SRF;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A profile sub-section whose Awake wires its AssignedButton to the screen's switch method for its
/// Section; NONE adds no listener. FindObjectOfType returns the first active ProfileScreenUI in the
/// scene when Awake runs.
/// </summary>
public class ProfileSectionUI : SectionUI
{
	/// <summary>
	/// Written by ProfileScreenUI.ExtractPublicDataFromProfile for each of the three sections.
	/// </summary>
	public CUserProfilePublicS SelectedProfile;
    public ProfileScreenUI.ProfileSection Section;
	
	public virtual void Awake()
	{
		switch (Section)
		{
		    case ProfileScreenUI.ProfileSection.STATS:
			    AssignedButton.ButtonComponent.onClick.AddListener(FindObjectOfType<ProfileScreenUI>().ChangeProfileSectionStateToStats);
			    break;
		    case ProfileScreenUI.ProfileSection.ITEMS:
           	    AssignedButton.ButtonComponent.onClick.AddListener(FindObjectOfType<ProfileScreenUI>().ChangeProfileSectionStateToItems);
           	 	break;
            case ProfileScreenUI.ProfileSection.ACHIEVEMENTS:
            	AssignedButton.ButtonComponent.onClick.AddListener(FindObjectOfType<ProfileScreenUI>().ChangeProfileSectionStateToAchievements);
            	break;
		}
	}
}

public class ProfileScreenUI : ScreenUI
{
    /// <summary>
    /// NONE means no section is chosen; ChangeToCurrentSection then exits all three sections.
    /// </summary>
    public enum ProfileSection
    {
        STATS,
        ITEMS,
        ACHIEVEMENTS,
        NONE
    }

    /// <summary>
    /// Static, so every ProfileScreenUI shares it; Awake and ExitViewport reset it to NONE.
    /// </summary>
    private static ProfileScreenUI.ProfileSection _currentProfileSection;

    /// <summary>
    /// The section that ChangeToCurrentSection last entered; the y position of its button places
    /// the Header.
    /// </summary>
    private SectionUI _currentSectionUi;

	private CUserProfilePublicS _selectedProfile;

	/// <summary>
	/// Built in Awake from the three lazily found section screens; ChangeToCurrentSection walks it
	/// to enter one section and exit the rest.
	/// </summary>
	public Dictionary<ProfileSection, SectionUI> Sections;
	public HeaderUI Header;

	public Image[] ProfileImages;
	public Image[] ProfileItemsImages;
	public Image CountryImage;
    public TextMeshProUGUI[] ProfileNameDisplays;
    public TextMeshProUGUI[] ProfileEmailDisplays;
    /// <summary>
    /// Shows the selected profile's money, prefixed with DOLLAR_SYMBOL.
    /// </summary>
    public TextMeshProUGUI[] ChilsValueDisplay;
    public TextMeshProUGUI[] SynevoValueDisplay;
    /// <summary>
    /// Shown and hidden together with SynevoValueDisplay, so they are visible only on the local
    /// user's own profile.
    /// </summary>
    public GameObject[] SynevoValueText;
    public TextMeshProUGUI[] ProfileLevelDisplays;
    public TextMeshProUGUI LevelTitleDisplay;
    public TextMeshProUGUI PlayedSinceDisplay;
    public TextMeshProUGUI TotalGamePointsDisplay;
    public TextMeshProUGUI RecordChipsDisplay;
    public TextMeshProUGUI HandsPlayedDisplay;
    public TextMeshProUGUI HandsWonDisplay;

    /// <summary>
    /// Active only for the local user's profile; the value is a percentage from 0 to 100 of the
    /// current exp over the needed exp.
    /// </summary>
    public LevelProgressBar[] ExpProgressBars;

    public GameObject ReportUserButton;

	[Space(10)]
	public Stats_ProfileSectionUI _statsSectionScreen;

	public Items_ProfileSectionUI _itemsSectionScreen;
	public Achievements_ProfileSectionUI _achievementsSectionScreen;

	/// <summary>
	/// Filled in Awake from each section's AssignedButton rather than set in the inspector.
	/// </summary>
	[HideInInspector]
	public Button StatsButton;

	[HideInInspector]
	public Button AchievementsButton;

	[HideInInspector]
	public Button ItemsButton;

	/// <summary>
	/// Start shows this button only when BuyGiftFor is set; each EnterViewport then sets it from
	/// GameGUI.ConfirmClientAtTable when GameGUI.Instance exists.
	/// </summary>
	public Button BuyGiftButton;
	
	//Optional
	public Action<CUserProfilePublicS> BuyGiftFor;

	[Space(10)]
	public AchievementsShelf RecentAchievementsShelf;

	public GameObject RecentAchievementPrefab;
	
	/// <summary>
	/// Applied to each recent-achievement prefab's LayoutElement before it is parented to the
	/// shelf.
	/// </summary>
	public float PrefabPreferedWidth = 200;
	public float PrefabPreferedHeight = 200;
	
	public static ProfileSection CurrentProfileSection
	{
		get { return _currentProfileSection; }
		set { _currentProfileSection = value; }
	}

	/// <summary>
	/// The setter logs the username, or " null " when the value is null.
	/// </summary>
	public CUserProfilePublicS SelectedProfile
	{
		get
		{
			return _selectedProfile;
		}
		set
		{
			_selectedProfile = value;
			Log("Selected Profile: " + (_selectedProfile != null ? _selectedProfile.username : " null "));
		}
	}

	/// <summary>
	/// The inspector reference is used when it is set; otherwise the first Stats_ProfileSectionUI
	/// in the scene is found once and cached.
	/// </summary>
	public Stats_ProfileSectionUI StatsSectionScreen
	{
		get
		{
			if ( _statsSectionScreen == null )
			{
				_statsSectionScreen = FindObjectOfType<Stats_ProfileSectionUI>();
			}

			return _statsSectionScreen;
		}
		set
		{
			_statsSectionScreen = value;
		}
	}

	public Items_ProfileSectionUI ItemsSectionScreen {
		get
		{
			if ( _itemsSectionScreen == null )
			{
				_itemsSectionScreen = FindObjectOfType<Items_ProfileSectionUI>();
			}

			return _itemsSectionScreen;
		}
		set
		{
			_itemsSectionScreen = value;
		}}

	public Achievements_ProfileSectionUI AchievementsSectionScreen
	{
		get
		{
			if ( _achievementsSectionScreen == null )
			{
				_achievementsSectionScreen = FindObjectOfType<Achievements_ProfileSectionUI>();
			}

			return _achievementsSectionScreen;
		}
		set
		{
			_achievementsSectionScreen = value;
		}
	}

	/// <summary>
	/// Order matters: the dictionary is filled through the lazy getters, so each section field is
	/// resolved first, and the button fields read from those sections just after. The item sprite
	/// starts at the default before any profile loads.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		CurrentProfileSection = ProfileSection.NONE;
        Sections = new Dictionary<ProfileSection, SectionUI>()
		{
			{ ProfileSection.STATS, StatsSectionScreen },
			{ ProfileSection.ITEMS, ItemsSectionScreen },
			{ ProfileSection.ACHIEVEMENTS, AchievementsSectionScreen }
		};
        
		StatsButton = Sections[ProfileSection.STATS].AssignedButton.ButtonComponent;
		AchievementsButton = Sections[ProfileSection.ACHIEVEMENTS].AssignedButton.ButtonComponent;
		ItemsButton = Sections[ProfileSection.ITEMS].AssignedButton.ButtonComponent;

		BuyGiftButton.onClick.AddListener(OnBuyGiftClicked);

		LocalUserData.ItemProfileSprite = Overlord.SpriteData.DefaultItemSprite;
		EventManager.AddEventListener(EventManager.ITEM_PURCHASED, OnItemPurchased);
	}

	/// <summary>
	/// Passes the profile that is shown now; nothing happens when no handler is set.
	/// </summary>
	private void OnBuyGiftClicked()
	{
		if ( BuyGiftFor != null )
		{
			BuyGiftFor(SelectedProfile);
		}
	}

	/// <summary>
	/// Returns quietly when LocalUserData.IsNotNull is false. The public profile is read first
	/// because it sets SelectedProfile, which the later steps read.
	/// </summary>
	public void ExtractDataLocalUser()
    {
        if(LocalUserData.IsNotNull == false)
        {
            return;
        }

        ExtractPublicDataFromProfile(LocalUserData.UserPublicProfile);
        ExtractPrivateDataProfile(LocalUserData.UserPrivateProfile);
		// Synevo is always the local user's value, whatever profile is shown.
		UpdateSynevoDisplay();
    }
	
	/// <summary>
	/// arg0 is cast to CItemS, so any other payload throws InvalidCastException.
	/// </summary>
	private void OnItemPurchased(object arg0)
	{	
		// The purchase changed the local user's chips; another player's shown chips stay.
		if (SelectedProfile == LocalUserData.UserPublicProfile) UpdateChipsDisplay(SelectedProfile);
		UpdateSynevoDisplay();
		UpdateItemPreset((CItemS)arg0);
	}

	private void UpdateItemPreset(CItemS item)
	{
		Overlord.UpdateItemPreset(item.icon_small, item.id);
	}

	/// <summary>
	/// Start runs after Awake, so BuyGiftFor must be assigned before the first frame for the gift
	/// button to show.
	/// </summary>
	private void Start()
	{
		if ( BuyGiftFor != null )
		{
			BuyGiftButton.gameObject.SetActive(true);	
		}
		else
		{
			BuyGiftButton.gameObject.SetActive(false);
		}
	}

	protected override void SoundSetup()
	{
		base.SoundSetup();
		AnimateIn_SoundKey = Overlord.AudioData.ProfileScreen_AnimateIn_SoundKey;
		AnimateOut_SoundKey = Overlord.AudioData.ProfileScreen_AnimateOut_SoundKey;
	}

	/// <summary>
	/// Only the email reaches the UI; the exp values are just logged here and are read again in
	/// ExtractPublicDataFromProfile.
	/// </summary>
	public void ExtractPrivateDataProfile(CUserProfilePrivateS userPrivateProfile)
    {
        Util.Log("User Private Profile ----------");

        //User Profile
        Util.Log("User exp current: " + userPrivateProfile.exp_current);
        Util.Log("User exp needed: " + userPrivateProfile.exp_needed);

        Util.Log("User Profile ----------");

		for ( int i = 0; i < ProfileEmailDisplays.Length; i++ )
		{
			ProfileEmailDisplays[i].text = userPrivateProfile.email;
		}
    }
    
    /// <summary>
    /// Sets SelectedProfile first, because every helper below reads it instead of the argument. The
    /// shop_garbage, achievements, shop_inventory and recent_achievements lists must be non-null,
    /// since their Count is read.
    /// </summary>
    public void ExtractPublicDataFromProfile(CUserProfilePublicS userPublic)
    {	
		SelectedProfile = userPublic;
        Util.Log("User Public Profile ----------");

        //User Profile
	    Util.Log("User name: " + SelectedProfile.username);
        Util.Log("User uid: " + SelectedProfile.uid);
        Util.Log("User avatar: " + SelectedProfile.avatar);
        Util.Log("User points: " + SelectedProfile.points);
        Util.Log("User country: " + SelectedProfile.country);
        Util.Log("User inserted: " + SelectedProfile.inserted);
        Util.Log("User exp level: " + SelectedProfile.exp_level);
	    Util.Log("User shop_icon: " + SelectedProfile.shop_icon);
	    Util.Log("User shop_garbage: ");
	    
	    for ( int i = 0; i < SelectedProfile.shop_garbage.Count; i++ )
	    {
	    	Util.Log(i + " : " +  SelectedProfile.shop_garbage[i]);
	    }
	    
        Util.Log("User Profile ----------");

        //Achievements
        LocalStringBuilder = new StringBuilder();

        LocalStringBuilder.Append("Achievements: ");

        for (int i = 0; i < SelectedProfile.achievements.Count; i++)
        {
	        LocalStringBuilder.Append(" | " + i + " " + SelectedProfile.achievements[i]);
        }

        //Inventory
        LocalStringBuilder.AppendLine();
        
        LocalStringBuilder.Append("Shop Inventory: ");
        
        for (int i = 0; i < SelectedProfile.shop_inventory.Count; i++)
        {
	        LocalStringBuilder.Append(" | " + i + " " + SelectedProfile.shop_inventory[i]);
        }

        Util.Log(LocalStringBuilder);

        //UserName
        if (SelectedProfile.uid < 0)
        {
            string randomguestname = "Guest" + UnityEngine.Random.Range(0, 9999);

            if ( SelectedProfile == LocalUserData.UserPublicProfile )
            {
				LocalUserData.UserPublicProfile.username = randomguestname;	
            }
            
            for (int i = 0; i < ProfileNameDisplays.Length; i++ )
			{
				ProfileNameDisplays[i].text = randomguestname;
			}
        }
        else
        {
			for (int i = 0; i < ProfileNameDisplays.Length; i++ )
			{
				ProfileNameDisplays[i].text = SelectedProfile.username;
			}
        }

        //Avatar
		Util.Log("| Profile Avatar: " + SelectedProfile.avatar + " |");
		// These three sprite setters may finish later through asset callbacks, after this method
		// has returned.
		SetProfileImageSprite();
		
		//ItemImage
		SetItemImageSprite();

		//SynevoValue
		for ( int i = 0; i < SynevoValueDisplay.Count(); i++ )
		{
			// Synevo amounts are shown only when viewing the local user's own profile.
			SynevoValueDisplay[i].gameObject.SetActive(LocalUserData.UserPublicProfile == SelectedProfile);
		}
		for ( int i = 0; i < SynevoValueText.Count(); i++ )
		{
			SynevoValueText[i].gameObject.SetActive(LocalUserData.UserPublicProfile == SelectedProfile);
		}

		UpdateSynevoDisplay();

		//Levels
        for (int i = 0; i < ProfileLevelDisplays.Length; i++)
        {
	        ProfileLevelDisplays[i].text = "" + SelectedProfile.exp_level;
        }

        //CountryImage
        SetCountryImageSprite();

        //Currencies
        UpdateCurenciesDisplays(SelectedProfile);

		//Personal
		PlayedSinceDisplay.text = "" + SelectedProfile.inserted;
		TotalGamePointsDisplay.text = "" + SelectedProfile.points;
		RecordChipsDisplay.text = DataValues.DOLLAR_SYMBOL + SelectedProfile.record_credit.NumeralCommaSplit();
		HandsPlayedDisplay.text = "" + SelectedProfile.games;
        HandsWonDisplay.text = "" + SelectedProfile.wins;

        if(LevelTitleDisplay)
        {
		    // The localization key is LEVEL_NAME_PREFIX followed by the level number, so level 7
		    // gives the prefix plus "7".
		    LevelTitleDisplay.text = ScriptLocalization.Get(DataValues.LEVEL_NAME_PREFIX + SelectedProfile.exp_level);
        }
        
        // Each section takes the same profile, so a section entered later shows this player's
        // data.
        AchievementsSectionScreen.SelectedProfile = SelectedProfile;
        StatsSectionScreen.SelectedProfile = SelectedProfile;
        ItemsSectionScreen.SelectedProfile = SelectedProfile;
		
		// The exp always comes from the local user's private profile, whatever profile is shown;
		// the bars are hidden for other players. Example: 250 current over 1000 needed gives 25.
		int curExp = Convert.ToInt32(LocalUserData.UserPrivateProfile.exp_current);
		int nextExp = Convert.ToInt32(LocalUserData.UserPrivateProfile.exp_needed);
		float expPercent = (float) curExp / (float) nextExp * 100f;
		
		for ( int i = 0; i < ExpProgressBars.Length; i++ )
		{
			ExpProgressBars[i].gameObject.SetActive(SelectedProfile == LocalUserData.UserPublicProfile);
			ExpProgressBars[i].Value = expPercent;
		}

		AddRecentAchievements(SelectedProfile);
    }
    
    /// <summary>
    /// Looks for the flag under COUNTRY_KEY plus the lowercased country code. On a miss it requests
    /// the file and passes itself as the success callback, so the same lookup runs again once the
    /// file is loaded.
    /// </summary>
    private void SetCountryImageSprite()
    {
        // Unity's overloaded == makes a destroyed component compare equal to null, so a late asset
        // callback on a destroyed screen does nothing.
        if (this == null)
        {
            return;
        }
        
        Sprite countryFlag = null;
        
        //Check
		if ( SelectedProfile.country != null && Overlord.AssetDictionary.TryGetValue(DataValues.COUNTRY_KEY + SelectedProfile.country.ToLower(), out countryFlag ) )
		{
			CountryImage.sprite = countryFlag;
		}
		else
		{
			//Request
			if ( SelectedProfile.country != null )
			{
				AssetLoader.RequestLocalFile(DataValues.COUNTRY_URL + SelectedProfile.country.ToLower() + DataValues.PNG_EXT, DataValues.COUNTRY_KEY + SelectedProfile.country.ToLower(), OnCountryRequestError, SetCountryImageSprite);	
			}
			else
			{
				// No country: the default flag, not the previous profile's.
				CountryImage.sprite = Overlord.SpriteData.Popups_DefaultCountrySprite;
			}
		}
    }
    
    private void OnCountryRequestError()
    {
	    if ( this != null )
	    {
	    	CountryImage.sprite = Overlord.SpriteData.Popups_DefaultCountrySprite;
	    }
    }

    /// <summary>
    /// Only a shop_icon that contains PNG_EXT is looked up; an empty or other icon falls back to
    /// the default item sprite. A found sprite for the local user is also stored in
    /// LocalUserData.ItemProfileSprite.
    /// </summary>
    private void SetItemImageSprite()
    {
        if (this == null)
        {
            return;
        }
        
        //Item Avatar
        Sprite itemSprite = null;
        
		if ( !string.IsNullOrEmpty(SelectedProfile.shop_icon) )
		{
			if ( SelectedProfile.shop_icon.Contains(DataValues.PNG_EXT) )
			{
				//Check
				if ( Overlord.AssetDictionary.TryGetValue(DataValues.ITEM_KEY + SelectedProfile.shop_icon, out itemSprite ) )
				{
					if ( SelectedProfile == LocalUserData.UserPublicProfile )
					{
						LocalUserData.ItemProfileSprite = itemSprite;
					}
					
					for ( int i = 0; i < ProfileItemsImages.Length; i++ )
					{
						ProfileItemsImages[i].sprite = itemSprite;
					}
				}
				else
				{
					AssetLoader.RequestLocalFile(DataValues.ITEM_URL + SelectedProfile.shop_icon, DataValues.ITEM_KEY + SelectedProfile.shop_icon, OnItemImageError, SetItemImageSprite);
				}	
			}
			else
			{
				OnItemImageError();
			}
		}
		else
		{
			OnItemImageError();
		}
    }

    private void OnItemImageError()
    {
	    if ( this != null )
	    {
		    for ( int i = 0; i < ProfileItemsImages.Length; i++ )
		    {
			    ProfileItemsImages[i].sprite = Overlord.SpriteData.DefaultItemSprite;
		    }		
	    }
    }

    /// <summary>
    /// Cached under PROFILE_KEY plus uid; on a miss the avatar string is passed as the file to
    /// load, with this method as its success callback.
    /// </summary>
    private void SetProfileImageSprite()
    {
	    if ( this != null )
	    {
            Sprite avatarSprite = null;

            //Check
	        if (Overlord.AssetDictionary.TryGetValue(DataValues.PROFILE_KEY + SelectedProfile.uid, out avatarSprite))
	        {
		        for ( int i = 0; i < ProfileImages.Count(); i++ )
		        {
			        ProfileImages[i].sprite = avatarSprite;

		        }
	        }
	        else
	        {
		        AssetLoader.RequestLocalFile(SelectedProfile.avatar, DataValues.PROFILE_KEY + SelectedProfile.uid, OnAvatarError, SetProfileImageSprite);
	        }
        }
    }

    private void OnAvatarError()
    {
	    if ( this == null )
	    {
		    return;
	    }

	    for (int i = 0; i < ProfileImages.Length; i++)
	    {
		    ProfileImages[i].sprite = Overlord.SpriteData.Popups_DefaultUserAvatarSprite;
	    }
    }

	/// <summary>
	/// Recomputes the same percentage as ExtractPublicDataFromProfile from the local private
	/// profile, but leaves the bars' visibility as it is.
	/// </summary>
	public void IncrementExpProgress()
	{
		if ( ExpProgressBars != null )
		{
			int curExp = Convert.ToInt32(LocalUserData.UserPrivateProfile.exp_current);
			int nextExp = Convert.ToInt32(LocalUserData.UserPrivateProfile.exp_needed);
			float expPercent = (float) curExp / (float) nextExp * 100f;	
			
			for ( int i = 0; i < ExpProgressBars.Length; i++ )
			{
				ExpProgressBars[i].Value = expPercent;
			}
		}
	}

	/// <summary>
	/// Clears the shelf, then builds one prefab for each entry in recent_achievements, in list
	/// order.
	/// </summary>
	private void AddRecentAchievements(CUserProfilePublicS userPublic)
	{
		Util.Log("Add Recent Achievements!");
		RecentAchievementsShelf.Clear();
		
		for ( int i = 0; i < userPublic.recent_achievements.Count; i++)
		{
			GameObject recentAchievement = Instantiate(RecentAchievementPrefab);

			LayoutElement e = recentAchievement.GetComponent<LayoutElement>();
			e.preferredHeight = PrefabPreferedHeight;
			e.preferredWidth = PrefabPreferedWidth;
			
			// Parenting under the shelf can change the object's scale, so the x and y scale are
			// set back to 1 just after.
			recentAchievement.transform.SetParent(RecentAchievementsShelf.RectTransformComponent);
			recentAchievement.transform.localScale = Vector2.one;

            AchievementImage image = recentAchievement.GetComponent<AchievementImage>();

            // The as cast gives null when an entry is not a string.
            image.ID = userPublic.recent_achievements[i] as string;
			Util.Log("achievement ID: " + image.ID);

            // Each image is unlocked, loaded and entered in that order, then kept in the shelf's
            // list.
            image.Unlock();
			image.LoadImage();
			image.EnterViewport();
			
			RecentAchievementsShelf.RecentAchievements.Add(image);
		}
	}
	
	private void UpdateCurenciesDisplays(CUserProfilePublicS selectedProfile)
	{
		UpdateChipsDisplay(selectedProfile);
	}

	/// <summary>
	/// Always shows the local user's Synevo value, comma-split.
	/// </summary>
	public void UpdateSynevoDisplay()
	{
		for (int i = 0; i < SynevoValueDisplay.Count(); i++)
		{
			SynevoValueDisplay[i].text = "" + LocalUserData.SynevoValue.NumeralCommaSplit();
		}
	}

	public void UpdateChipsDisplay(CUserProfilePublicS selectedProfile)
	{
		for (int i = 0; i < ChilsValueDisplay.Count(); i++)
		{
			ChilsValueDisplay[i].text = DataValues.DOLLAR_SYMBOL + selectedProfile.money.NumeralCommaSplit();
		}
	}

	private void EnterViewport_Common()
	{
		ExtractPublicDataFromProfile(SelectedProfile);
        ChangeToCurrentSection();
        if( GameGUI.Instance != null )
        {
			BuyGiftButton.gameObject.SetActive(GameGUI.Instance.ConfirmClientAtTable());
        }
        ReportUserButton.gameObject.SetActive(SelectedProfile != null && SelectedProfile != LocalUserData.UserPublicProfile);
    }

	public override void EnterViewport(Action completeAction = null)
	{
		base.EnterViewport(completeAction);
		EnterViewport_Common();
	}
	
	private void Log(object obj)
	{
		Util.Log("ProfileScreen " + obj);
	}

	/// <summary>
	/// Resetting the section makes the next entry start from NONE instead of the last section
	/// shown.
	/// </summary>
	public override void ExitViewport(Action completeAction = null)
	{
		base.ExitViewport(completeAction);
		CurrentProfileSection = ProfileSection.NONE;
		ItemsSectionScreen.Items_AnimateOut();
	}

	/// <summary>
	/// The back button is handled as an event instead of through the base screen.
	/// </summary>
	public override void HandleBack()
	{
		LocalEventDispatcher.DispatchEvent_BackButton(null);
	}

	/// <summary>
	/// Exits every section that does not match CurrentProfileSection and enters the one that does.
	/// The Header then moves to that button's y and keeps its own x.
	/// </summary>
	private void ChangeToCurrentSection()
	{
		foreach ( KeyValuePair<ProfileSection, SectionUI> keyPair in Sections )
		{
			if ( keyPair.Key != CurrentProfileSection )
			{
				keyPair.Value.ExitViewport();
				continue;
			}

			_currentSectionUi = keyPair.Value;
			keyPair.Value.EnterViewport();
		}
		
		Util.Log("Reposition SelectedOverlay! -- to: " + _currentSectionUi.AssignedButton.transform.position.y);
		
		Header.GoTo(new Vector3(Header.rectTransform.position.x, _currentSectionUi.AssignedButton.transform.position.y));
	}

	/// <summary>
	/// Clicking the section that is already active does nothing, so it is not entered again.
	/// </summary>
	public void ChangeProfileSectionStateToStats()
	{
		if ( CurrentProfileSection != ProfileSection.STATS )
		{
			CurrentProfileSection = ProfileSection.STATS;
			ChangeToCurrentSection();
		}
	}

	public void ChangeProfileSectionStateToAchievements()
	{
		if ( CurrentProfileSection != ProfileSection.ACHIEVEMENTS )
		{
			CurrentProfileSection = ProfileSection.ACHIEVEMENTS;
			ChangeToCurrentSection();
		}
	}

	public void ChangeProfileSectionStateToItems()
	{
		if ( CurrentProfileSection != ProfileSection.ITEMS )
		{
			CurrentProfileSection = ProfileSection.ITEMS;
			ChangeToCurrentSection();
		}
	}

	public CUserProfilePublicS GetSelectedProfile()
	{
		return SelectedProfile;
	}
}
