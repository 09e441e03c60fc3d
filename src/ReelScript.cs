/*
 * Drives one reel of a slot spinner. It receives item ids, shuffles them and shows the first three
 * as the visible rows. spin picks a random duration and starts a coroutine that rotates the items
 * every frame until that time runs out. The coroutine may then force fixed symbols for tutorial or
 * scripted opponent outcomes, bounces the reel and raises OnReelSpinEnd. setReelItems must run
 * before spin, because spinning works on the array that fillItems builds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReelScript : MonoBehaviour
{
    /// <summary>
    /// A spin lasts this base time plus a random extra from 0 up to SPIN_OFFSET_TIME, so reels stop
    /// at slightly different moments.
    /// </summary>
    private const float DEFAULT_SPIN_TIME = 0.3f;
    private const float SPIN_OFFSET_TIME = 0.2f;
    /// <summary>
    /// Number of rows shown, matching the length of itemPos and the second dimension of the
    /// tutorial sprite tables.
    /// </summary>
    private const int VIEWABLE_ITEMS = 3;

    /// <summary>
    /// Raised once per reel after its stop bounce, with the reel index, its item array, whether it
    /// is the last reel and the spinner's current user.
    /// </summary>
    public static event System.Action<int,GameObject[],bool,GPC.User> OnReelSpinEnd;

    public bool isLast;
    public GameObject itemParent;
    public AudioSource stopSound;

    private int reelId;

    private GameObject[] itemsSprite;
    private List<string> itemIds;

    private float spinTime;
    private float timer;

    private SpinnerScript parentSpinner;
    /// <summary>
    /// Counts spins while the post-tutorial second-win phase is active; the opponent lands energy
    /// on every sixth one.
    /// </summary>
    private int bot2ndWinCounter = 1;
    /// <summary>
    /// Local Y of the three visible rows, top to bottom, 60 units apart.
    /// </summary>
    readonly int[] itemPos = new int[] { 0, -60, -120 };
    // One generator for all reels, so reels shuffled within the same tick get their own orders.
    static readonly System.Random rng = new System.Random();

    void Awake()
    {
        // The reel index is the last character of the object's name minus one, so a name ending in
        // '2' gives index 1; only one digit is read, and a non-digit ending makes int.Parse throw.
        reelId = int.Parse(gameObject.name[gameObject.name.Length-1] + string.Empty) - 1;
    }

    public void setReelItems(SpinnerScript pSpinner, List<string> items)
    {
        itemIds = items;
        parentSpinner = pSpinner;
        // Shuffles in place, so the caller's list is reordered too.
        Shuffle(itemIds);
        fillItems();
    }

    public void spin()
    {
        timer = 0;
        // Example: an offset of 0.1 gives a 0.4 spin time.
        float offset = Random.Range(0, SPIN_OFFSET_TIME);
        spinTime = DEFAULT_SPIN_TIME + offset;

        StartCoroutine(spinRoutine());
    }

    IEnumerator spinRoutine()
    {
        float passedPercent = 0f;

        while (timer < spinTime)
        {
            // Adjacent swaps walk the first item to the end while every other item moves up one
            // slot, rotating the reel one step per pass; positions are swapped along with the
            // array slots.
            for (int a = 0; a < itemsSprite.Length - 1; a++)
            {
                swapPos(itemsSprite[a], itemsSprite[a + 1]);
                GameObject temp;
                temp = itemsSprite[a];
                itemsSprite[a] = itemsSprite[a + 1];
                itemsSprite[a + 1] = temp;
            }
            // Timer and wait both advance by 1.5 times the frame time, so spinTime is counted in
            // these scaled units.
            timer += Time.deltaTime * 1.5f;
            yield return new WaitForSeconds(Time.deltaTime * 1.5f);

        }

        // While the tutorial has not been shown, the rolled result is replaced by a fixed layout
        // for each tutorial step, with a separate table for the opponent.
        if (!PreferenceManager.getGameTutorialShowin())
        {
            switch (GPC.TUTORIAL_STEP_NUMBER)
            {
                case 1:
                    if (GPC.isOpponent(parentSpinner))
                    {
                        setCustomSprites(TutorialConstant.NOTHING);
                    }
                    else
                    {
                        setCustomSprites(TutorialConstant.ENERGY);
                    }
                    break;
                case 2:
                    if (GPC.isOpponent(parentSpinner))
                    {
                        setCustomSprites(TutorialConstant.ENERGY);
                    }
                    else
                    {
                        setCustomSprites(TutorialConstant.BASEBALLENERGY);
                    }
                    break;
                case 3:
                    if (GPC.isOpponent(parentSpinner))
                    {
                        setCustomSprites(TutorialConstant.NOTHING);
                    }
                    else
                    {
                        setCustomSprites(TutorialConstant.DOUBLEENERGY);
                    }
                    break;
            }
        }
        // After the tutorial and until the second win is recorded, the opponent shows nothing
        // except on every sixth spin, when energy appears; the counter advances on every spin in
        // this phase, including the player's reels.
        if (PreferenceManager.getGameTutorialShowin() && !PreferenceManager.is2ndWin)
        {
            if (GPC.isOpponent(parentSpinner))
            {
                if (bot2ndWinCounter % 6 == 0)
                {
                    setCustomSprites(TutorialConstant.ENERGY);
                }
                else
                {
                    setCustomSprites(TutorialConstant.NOTHING);
                }
            }
            bot2ndWinCounter++;
        }
        // A short 20-unit down-and-back bounce; OnSpinEnd runs when it completes.
        LeanTween.moveY(itemParent, itemParent.transform.position.y - 20, 0.1f)
            .setRepeat(2)
            .setLoopPingPong()
            .setOnComplete(OnSpinEnd);
    }

    /// <summary>
    /// Maps each id to the child of itemParent with that name; if no child matches, FindChild
    /// returns null and the .gameObject access throws.
    /// </summary>
    void fillItems()
    {
        itemsSprite = new GameObject[itemIds.Count];
        for (int a = 0; a < itemIds.Count; a++)
        {
            itemsSprite[a] = itemParent.transform.FindChild(itemIds[a]).gameObject;
            // A trailing 'a' is dropped from the object name, so the name matching in
            // activateSprite uses the trimmed id.
            if (itemsSprite[a].name[itemsSprite[a].name.Length - 1] == 'a')
            {
                itemsSprite[a].name = itemsSprite[a].name.Substring(0, itemsSprite[a].name.Length - 1);
            }
        }

        // Only the first three shuffled items are placed and activated, so at least three ids are
        // needed.
        for (int a = 0; a < itemPos.Length; a++)
        {
            itemsSprite[a].transform.localPosition = new Vector3(0, itemPos[a], 0);
            itemsSprite[a].SetActive(true);
        }
    }

    void swapPos(GameObject go1, GameObject go2)
    {
        Vector3 v = go1.transform.position;
        bool b = go1.activeSelf;
        go1.transform.localPosition = go2.transform.localPosition;
        go1.SetActive(go2.activeSelf);
        go2.transform.position = v;
        go2.SetActive(b);
    }

    void OnSpinEnd()
    {
        // The stop sound plays only for the player's reels.
        if (!GPC.isOpponent(parentSpinner))
        {
            Methods.playSound(stopSound);
        }

        // The null check skips raising the event when nothing is subscribed.
        if (OnReelSpinEnd != null)
        {
            OnReelSpinEnd(reelId, itemsSprite, isLast, parentSpinner.currentUser);
        }
    }

    void setCustomSprites(string[,] spriteIds)
    {
        // Every item is hidden first, so only the three chosen ids stay visible.
        disableAllSprites();
        for (int a = 0; a < VIEWABLE_ITEMS; a++)
        {
            // Row a of this reel comes from the table entry at [reelId, a].
            activateSprite(spriteIds[reelId, a], a);
        }

    }

    void activateSprite(string spriteId, int loc)
    {
        for (int a = 0; a < itemsSprite.Length; a++)
        {
            // The first item whose name matches is shown at row loc and swapped into slot loc,
            // keeping slots 0-2 in row order; an id with no match leaves that row empty.
            if (itemsSprite[a].name.Equals(spriteId))
            {
                itemsSprite[a].SetActive(true);
                itemsSprite[a].transform.localPosition = new Vector3(0, itemPos[loc], 0);

                var temp = itemsSprite[loc];
                itemsSprite[loc] = itemsSprite[a];
                itemsSprite[a] = temp;

                break;
            }
        }
    }

    /// <summary>
    /// Fisher–Yates shuffle: each step swaps position n with a random index from 0 to n, which
    /// gives every order an equal chance.
    /// </summary>
    void Shuffle<T>(List<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    void disableAllSprites()
    {
        for (int a = 0; a < itemsSprite.Length; a++)
        {
            itemsSprite[a].SetActive(false);
        }
    }
}
