/*
 * Runs a horizontal shop list of ball or tile items and stores each item's unlock state in
 * PlayerPrefs, keyed by the item's GameObject name, where 1 means unlocked. InitWith must run
 * first. It caches the ScrollRect content, sets each item's locked or unlocked look, selects the
 * given item, scrolls it into view and calls OnScroll. OnScroll moves the scrollbar pad and turns
 * off items outside the viewport. Select recolours the items, records the chosen name and
 * material, and recounts the totals. Unlock and SelectCallback save changes and pass them on to
 * coreLink.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ShopController : MonoBehaviour
{
    /// <summary>
    /// Decides whether coreLink's ball or tile methods are called, and whether InitWith writes the
    /// words-collected label.
    /// </summary>
    public enum ShopContentType { BALLS, TILES };
    public ShopContentType contentType;

    public GameScript coreLink;

    public RectTransform scrollBar;
    public RectTransform scrollBarPad;

    /// <summary>
    /// Set only in InitWith, so OnScroll, GetRandom, RandomizeSelected and Select need InitWith to
    /// have run first.
    /// </summary>
    private GameObject content;

    /// <summary>
    /// The item with this name is left out of lock visuals, counts and random picks, and no
    /// material is read for it.
    /// </summary>
    public string randomItemName = "Random";
    
    /// <summary>
    /// Special items are left out of the ExceptSpecial counts and out of locked random picks. When
    /// locked, they run their own action on tap instead of the shake.
    /// </summary>
    public List<GameObject> specialItems;
    
    public Color defaultColor;
    public Color selectedColor;

    public Material selectedMaterial;

    public string selectedName;
    
    /// <summary>
    /// Recomputed on every Select call.
    /// </summary>
    public int total; public int totalExceptSpecial;
    public int unlocked; public int unlockedExceptSpecial;

    /// <summary>
    /// coord.x is the normalized horizontal scroll position and is clamped to 0..1.
    /// </summary>
    public void OnScroll (Vector2 coord)
    {   
        if (scrollBar)
        {
            float padWidth = scrollBarPad.rect.width;
            // The pad centre runs from padWidth/2 to barWidth - padWidth/2. With a 400 bar and a
            // 100 pad, x=0 gives 50 and x=1 gives 350.
            scrollBarPad.anchoredPosition = new Vector2((padWidth / 2f) + Mathf.Clamp01(coord.x) * (scrollBar.rect.width - padWidth) , 0);    
        }

        RectTransform contentRect = content.transform as RectTransform;
        float parentWidth = (contentRect.parent as RectTransform).rect.width;
        // The first child's width stands for every item, so content needs at least one child.
        float childWidth = (contentRect.GetChild(0) as RectTransform).rect.width;

        for(int i = 0 ; i < contentRect.childCount ; i ++)
        {
            RectTransform itemTransform = contentRect.GetChild(i) as RectTransform;

            // An item's x in viewport space is its own offset plus the content offset. It stays
            // active inside [-childWidth, parentWidth+childWidth], so items half in view are still
            // drawn. With parent 800, item 100 and content at -700, an item at 1650 maps to 950,
            // which is past 900, so it is hidden.
            if( 
                (itemTransform.anchoredPosition.x + (contentRect.anchoredPosition.x)) > parentWidth + childWidth ||
                (itemTransform.anchoredPosition.x + (contentRect.anchoredPosition.x)) < -childWidth
                )
            {
                // Checking activeSelf first skips redundant SetActive calls on every scroll event.
                if(itemTransform.gameObject.activeSelf)
                {
                    itemTransform.gameObject.SetActive(false);
                }
            } else
            {
                if(!itemTransform.gameObject.activeSelf)
                {
                    itemTransform.gameObject.SetActive(true);
                }
            }
        }
    }

    public void InitWith(string itemName)
    {
        content = GetComponent<ScrollRect>().content.gameObject;

        float itemPosition = 0f;

        // If no child matches itemName, itemPosition stays 0 and the list rests at its left edge.
        foreach (Transform item in content.transform)
        {
            if(item.name == itemName)
            {
                itemPosition = item.GetComponent<RectTransform>().anchoredPosition.x;
            }

            if(item.name != randomItemName)
            {
                // A missing key reads as 0, so items never unlocked count as locked.
                bool itemLocked = PlayerPrefs.GetInt(item.name, 0) == 0;
                
                 // Child 0 shows only while locked and child 1 only while unlocked. Select and
                 // RandomizeSelected read the MeshRenderer from child 1.
                 item.GetChild(0).gameObject.SetActive(itemLocked);
                 item.GetChild(1).gameObject.SetActive(!itemLocked);   

                 item.GetChild(1).localPosition = new Vector3(0,0, ( itemLocked ? 55 : 0));
            }
        }

        // Select also refreshes the counters and the shop label before the scroll is placed.
        Select(itemName);
        
        float parentWidth = content.transform.parent.GetComponent<RectTransform>().rect.width;
        // Here childWidth is the whole content width, not the width of one item as in OnScroll.
        float childWidth = content.GetComponent<RectTransform>().rect.width;
        
        // The item is centred when it can be, else the content is clamped to an edge. With parent
        // 800 and content 1500, an item at 1000 gives -600, and an item at 1200 (≥1100) gives
        // -700.
        float newAncX = 0;
        if(itemPosition > parentWidth / 2)
        {
            if(itemPosition < childWidth - (parentWidth / 2))
            {
                newAncX = -itemPosition + (parentWidth / 2) ;
            } else 
            {
                newAncX = -childWidth + parentWidth;
            }
        }
        
        content.GetComponent<RectTransform>().anchoredPosition = new Vector2(newAncX, content.GetComponent<RectTransform>().anchoredPosition.y);
        
        
        // Tile shops also show the collected-word count in this object's second child.
        if(contentType == ShopContentType.TILES)
            transform.GetChild(1).GetComponent<Text>().text = (coreLink.localizer.GetLocalizedString("words_collected")).ToUpper() +": " + coreLink.wordsCollected;

        // The offset is divided by the scrollable range, content less viewport, taken as at least 1
        // so that content that just fits gives 0. With the numbers above, -700 gives 1.
        OnScroll(new Vector2(Math.Abs(newAncX) / Math.Max(childWidth - parentWidth, 1f), 0));

    }


    public bool HasAvailableLockedItems()
    {
        // True while at least one non-special item is locked, based on the counts from the last
        // Select.
        return (totalExceptSpecial != unlockedExceptSpecial);
    }

    public string GetRandomLocked()
    {
        return GetRandom(true);
    }

    public string GetRandomUnLocked()
    {
        return GetRandom(false);
    }

    /// <summary>
    /// With locked true, it gathers locked non-special items. With locked false, it gathers
    /// unlocked items, special ones included. The list must not be empty, since names[0] would then
    /// fail; HasAvailableLockedItems guards the locked case.
    /// </summary>
    string GetRandom(bool locked)
    {
        List<string> names = new List<string>();

        foreach (Transform item in content.transform)
        {

            if (item.name != randomItemName)
            {

                // Only a stored 1 counts as unlocked and only 0 or a missing key counts as locked.
                if(PlayerPrefs.GetInt(item.name, 0) == ((locked) ? 0 : 1))
                {
                    if((locked && specialItems.IndexOf(item.gameObject) == -1) || !locked)
                    {
                        names.Add( item.name );
                    }

                }
            }
        }

        string randomName = names[UnityEngine.Random.Range(0, names.Count)];

        names.Clear();

        return randomName;
    }

    public void RandomizeSelected() 
    {
        selectedName = GetRandomUnLocked();

        // Sets the material straight from child 1 without calling Select, so colours and counts
        // stay as they were.
        selectedMaterial = content.transform.Find(selectedName).GetChild(1).GetComponent<MeshRenderer>().material;
    }


    public void Unlock(string itemName)
    {
        // Saved first so that coreLink and the recount in Select both see the item as unlocked.
        PlayerPrefs.SetInt(itemName, 1);    

        if(contentType == ShopContentType.BALLS) 
        {
            coreLink.UpdateBall(itemName);
        }
        else if(contentType == ShopContentType.TILES)
        {
            coreLink.UpdateTile(itemName);
        }

        Select(itemName);


    }

    /// <summary>
    /// Called by item buttons. The clicked button's name doubles as its PlayerPrefs key.
    /// </summary>
    public void SelectCallback()
    {
        GameObject button = EventSystem.current.currentSelectedGameObject;
 
        if(button == null) return;

        string name = button.name;
        
        bool isButtonUnlocked = PlayerPrefs.GetInt(name, 0) == 1;
        
        if(isButtonUnlocked)
        {
            
            // Tapping the item already selected only plays the sound.
            if(name != selectedName)
            {
                Select(name);

                if(contentType == ShopContentType.BALLS)
                {

                    coreLink.UpdateBall(name);
                    
                    // The random item is recorded through Update but not applied.
                    if(name != randomItemName)
                    {
                        coreLink.ApplyBall();
                    }

                } else if(contentType == ShopContentType.TILES)
                {
                    coreLink.UpdateTile(name);

                    if(name != randomItemName)
                    {
                        coreLink.ApplyTile();
                    }
                }
            }
            coreLink.soundManager.PlaySound(CustomSoundEntry.BUTTON);
        } else
        {
            // Completes any running tween on the button, so repeated taps don't stack punch
            // offsets.
            DOTween.Kill(button.transform, true);

            if(specialItems.IndexOf( button ) > -1)
            {

                if(contentType == ShopContentType.BALLS)
                {
                    if(name == "Floors"){
                        coreLink.DownloadFloors(button);    
                    }

                    if(name == "Facebook")
                    {
                        // Added before the page opens so the next resume is caught. The reward is
                        // given only if the time away is longer than secondsPerSocialActivity.
                        coreLink.onAppResume.AddListener( delegate(int time)
                        {
                            if(time > coreLink.secondsPerSocialActivity)
                            {
                                coreLink.OpenReward(GameScript.RewardType.BALL, "Facebook");
                            } else
                            {
                                button.transform.DOPunchPosition(new Vector2(10,0), 0.5f);
                                coreLink.soundManager.PlaySound(CustomSoundEntry.BUTTON_LOCKED);
                            }
                        });

                        coreLink.GotoFacebook("telbetor");
                    }

                    if(name == "Twitter")
                    {
                        coreLink.onAppResume.AddListener( delegate(int time)
                        {
                            if(time > coreLink.secondsPerSocialActivity)
                            {
                                coreLink.OpenReward(GameScript.RewardType.BALL, "Twitter");
                            } else
                            {
                                button.transform.DOPunchPosition(new Vector2(10,0), 0.5f);
                                coreLink.soundManager.PlaySound(CustomSoundEntry.BUTTON_LOCKED);
                            }
                        });

                        coreLink.GotoTwitter("telbetor");
                    }
                }

                

            } else
            {
                // Locked, non-special items answer with the locked sound and a horizontal shake.
                coreLink.soundManager.PlaySound(CustomSoundEntry.BUTTON_LOCKED);
                button.transform.DOPunchPosition(new Vector2(10,0), 0.5f);    
            }

            
        }
    }

    /// <summary>
    /// A single pass both recolours the children and rebuilds all four counters.
    /// </summary>
    public void Select(string itemName)
    {
		total = unlocked = totalExceptSpecial = unlockedExceptSpecial = 0;
        bool itemIsSpecial;

        foreach (Transform child in content.transform)
        {
            itemIsSpecial = this.specialItems.IndexOf(child.gameObject) > -1;

            if (child.name != randomItemName)
            {
                total++;
                if (!itemIsSpecial)
                    totalExceptSpecial++;

                if (PlayerPrefs.GetInt(child.name, 0) == 1)
                {
                    unlocked++;
                    if (!itemIsSpecial)
                        unlockedExceptSpecial++;
                }
            }

            if (child.name == itemName)
            {                
                child.gameObject.GetComponent<Image>().color = this.selectedColor;
                this.selectedName = itemName;

                // The random item keeps the previous selectedMaterial.
                if(itemName == randomItemName) continue;

                this.selectedMaterial = child.GetChild(1).gameObject.GetComponent<MeshRenderer>().material;
            }
            else
                child.gameObject.GetComponent<Image>().color = this.defaultColor;
        }

        // The sibling label shows unlocked/total, e.g. 7/20.
        transform.parent.Find("shop_Label").gameObject.GetComponent<Text>().text = unlocked + "/" + total;
    }
}
