/*
 * Sets up a level's backdrop and scatters props across it. Awake puts the sky, background and road
 * sprites for the current world onto three renderers. Start reads the current level's
 * configuration, copies its mission number into the slot machine and TNT counts, and decorates
 * only when the level's scene name is "World1". The mission type then picks one of three routines.
 * Each routine places random props one after another, keeps each one away from the prop placed
 * just before it, and nudges its draw order by comparing its height with that prop.
 */
using System;
using UnityEngine;

public class EnvManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by LevelManager.worldId, so it needs one entry per world id in use; a missing entry
    /// throws in Awake.
    /// </summary>
    public EnvManager.WorldSprites[] worldSprites;

    /// <summary>
    /// These three renderers are the only things Awake changes.
    /// </summary>
    public SpriteRenderer skyRend;
    public SpriteRenderer bgRend;
    public SpriteRenderer roadRend;

    /// <summary>
    /// Any prop prefab that reaches a placement routine needs a SortingGroup component, because its
    /// sorting order is read and written right after it is spawned.
    /// </summary>
    public GameObject cylinderPrefab;
    public GameObject plasticTrashCanPrefab;
    public GameObject tntBoxPrefab;
    public GameObject slotMachinePrefab;
    public GameObject letterBoxPrefab;
    public GameObject televisionPrefab;

    [Space]

    public int decorationItemsNumber;
    /// <summary>
    /// Set in Start from the level data, so the Inspector value is overwritten.
    /// </summary>
    public int slotMachineNumber;
    public int tntBoxNumber;

    [Space]

    public int minYPos;
    public int maxYPos;

    [Space]

    public int minXPos;
    public int maxXPos;

    [Space]

    public int minDistanceBetweenObjects;

    /// <summary>
    /// Runs before Start, so the sprites for LevelManager.worldId are in place before any prop is
    /// spawned.
    /// </summary>
    void Awake()
    {
        skyRend.sprite = worldSprites[LevelManager.worldId].sky;
        bgRend.sprite = worldSprites[LevelManager.worldId].bg;
        roadRend.sprite = worldSprites[LevelManager.worldId].road;
    }

    void Start()
    {
        // The float mission value is cast to int, which truncates: 3.7 becomes 3. This line and
        // the next read the same field, so both counts always match, but each routine uses only
        // one of them.
        slotMachineNumber = (int) Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat;
        tntBoxNumber = (int) Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat;

        // Any other scene name leaves the level with no props at all.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].sceneName == "World1")
        {
            SetUpDecoration();
        }

    }

    void SetUpDecoration()
    {
        // CollectBlueTicket adds slot machines and BlowUpTNT adds TNT boxes; every other mission
        // type gets only the random props.
        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission)
        {
            case MissionType.CollectBlueTicket:
                TokensLevelDecoration();
                break;

            case MissionType.BlowUpTNT:
                TNTLevelDecoration();
                break;

            default:
                NormalLevelDecoration();
                break;
        }
    }

    /// <summary>
    /// Places decorationItemsNumber props, each chosen at random from the trash can, cylinder,
    /// letter box and television.
    /// </summary>
    void NormalLevelDecoration()
    {
        Vector2 objectPos = new Vector2(0.0f, 0.0f);
        // Starts at the origin, so the first prop must also be at least minDistanceBetweenObjects
        // away from (0, 0).
        Vector2 prevObjectPos = new Vector2(0.0f, 0.0f);

        int xPos;
        int yPos;
        int randomNum;

        GameObject temp;

        int i;

        for (i = 0; i < decorationItemsNumber; i++)
        {
            xPos = UnityEngine.Random.Range(minXPos, maxXPos);
            yPos = UnityEngine.Random.Range(minYPos, maxYPos);

            objectPos = new Vector2(xPos, yPos);

            // Keeps drawing new random positions until one is far enough from the previous prop.
            // For example, with minDistanceBetweenObjects 3, previous (2, 1) and a roll of (3, 2),
            // the distance is about 1.41, so it rolls again. The check is the same as the loop
            // condition, so the loop alone gives the same result.
            if ((Vector2.Distance(prevObjectPos, objectPos)) < minDistanceBetweenObjects)
            {
                while ((Vector2.Distance(prevObjectPos, objectPos)) < minDistanceBetweenObjects)
                {
                    xPos = UnityEngine.Random.Range(minXPos, maxXPos);
                    yPos = UnityEngine.Random.Range(minYPos, maxYPos);

                    objectPos = new Vector2(xPos, yPos);
                }
            }

            // The maximum is excluded, so this returns 0 to 3, one value for each of the four
            // cases.
            randomNum = UnityEngine.Random.Range(0, 4);

            switch (randomNum)
            {
                case 0:
                    temp = Instantiate(plasticTrashCanPrefab, objectPos, Quaternion.identity);

                    // A prop placed higher than the previous one goes one step behind its prefab's
                    // sorting order, and a lower one goes one step in front; equal heights keep
                    // the prefab value. The step is taken from the prefab's value, not from the
                    // previous prop's order, so it shifts by one at most.
                    if (objectPos.y > prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }

                    else if (objectPos.y < prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;

                case 1:
                    temp = Instantiate(cylinderPrefab, objectPos, Quaternion.identity);

                    if (objectPos.y > prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }

                    else if (objectPos.y < prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;

                case 2:
                    temp = Instantiate(letterBoxPrefab, objectPos, Quaternion.identity);

                    if (objectPos.y > prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }

                    else if (objectPos.y < prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;

                case 3:
                    temp = Instantiate(televisionPrefab, objectPos, Quaternion.Euler(0, 0, 0));

                    if (objectPos.y > prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }

                    else if (objectPos.y < prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
            }

            // Only this value carries over to the next pass, so spacing and draw order are judged
            // against the latest prop alone.
            prevObjectPos = objectPos;
        }
    }

    /// <summary>
    /// Same random placement as NormalLevelDecoration but without televisions, then
    /// slotMachineNumber slot machines on top.
    /// </summary>
    void TokensLevelDecoration()
    {
        Vector2 objectPos = new Vector2(0.0f, 0.0f);
        Vector2 prevObjectPos = new Vector2(0.0f, 0.0f);

        int xPos;
        int yPos;
        int randomNum;

        GameObject temp;

        int i;

        for (i = 0; i < decorationItemsNumber; i++)
        {
            xPos = UnityEngine.Random.Range(minXPos, maxXPos);
            yPos = UnityEngine.Random.Range(minYPos, maxYPos);

            objectPos = new Vector2(xPos, yPos);

            if ((Vector2.Distance(prevObjectPos, objectPos)) < minDistanceBetweenObjects)
            {
                while ((Vector2.Distance(prevObjectPos, objectPos)) < minDistanceBetweenObjects)
                {
                    xPos = UnityEngine.Random.Range(minXPos, maxXPos);
                    yPos = UnityEngine.Random.Range(minYPos, maxYPos);

                    objectPos = new Vector2(xPos, yPos);

                }
            }

            // Returns 0 to 2: trash can, cylinder or letter box.
            randomNum = UnityEngine.Random.Range(0, 3);

            switch (randomNum)
            {
                case 0:
                    temp = Instantiate(plasticTrashCanPrefab, objectPos, Quaternion.identity);

                    if (objectPos.y > prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }

                    else if (objectPos.y < prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;

                case 1:
                    temp = Instantiate(cylinderPrefab, objectPos, Quaternion.identity);

                    if (objectPos.y > prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }

                    else if (objectPos.y < prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;

                case 2:
                    temp = Instantiate(letterBoxPrefab, objectPos, Quaternion.identity);

                    if (objectPos.y > prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }

                    else if (objectPos.y < prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
            }

            prevObjectPos = objectPos;
        }

        // prevObjectPos still holds the last random prop, so the first slot machine is spaced and
        // ordered against that prop.
        for (int i2 = 0; i2 < slotMachineNumber; i2++)
        {
            xPos = UnityEngine.Random.Range(minXPos, maxXPos);
            yPos = UnityEngine.Random.Range(minYPos, maxYPos);

            objectPos = new Vector2(xPos, yPos);

            if ((Vector2.Distance(prevObjectPos, objectPos)) < minDistanceBetweenObjects)
            {
                while ((Vector2.Distance(prevObjectPos, objectPos)) < minDistanceBetweenObjects)
                {
                    xPos = UnityEngine.Random.Range(minXPos, maxXPos);
                    yPos = UnityEngine.Random.Range(minYPos, maxYPos);

                    objectPos = new Vector2(xPos, yPos);
                }
            }

            // Quaternion.Euler(0, 0, 0) is no rotation, the same as Quaternion.identity.
            temp = Instantiate(slotMachinePrefab, objectPos, Quaternion.Euler(0, 0, 0));

            if (objectPos.y > prevObjectPos.y)
            {
                temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
            }

            else if (objectPos.y < prevObjectPos.y)
            {
                temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
            }

            // Each slot machine becomes the reference for the next one.
            prevObjectPos = objectPos;
        }
    }


    /// <summary>
    /// Places random props without letter boxes, then tntBoxNumber TNT boxes using the same spacing
    /// and ordering rules.
    /// </summary>
    void TNTLevelDecoration()
    {
        Vector2 objectPos = new Vector2(0.0f, 0.0f);
        Vector2 prevObjectPos = new Vector2(0.0f, 0.0f);

        int xPos;
        int yPos;
        int randomNum;

        GameObject temp;

        int i;

        for (i = 0; i < decorationItemsNumber; i++)
        {
            xPos = UnityEngine.Random.Range(minXPos, maxXPos);
            yPos = UnityEngine.Random.Range(minYPos, maxYPos);

            objectPos = new Vector2(xPos, yPos);

            // The prop type is drawn here, before any new position is rolled, so the number of
            // position rolls has no effect on which type is chosen. It returns 0 to 2: trash can,
            // cylinder or television.
            randomNum = UnityEngine.Random.Range(0, 3);

            if ((Vector2.Distance(prevObjectPos, objectPos)) < minDistanceBetweenObjects)
            {
                while ((Vector2.Distance(prevObjectPos, objectPos)) < minDistanceBetweenObjects)
                {
                    xPos = UnityEngine.Random.Range(minXPos, maxXPos);
                    yPos = UnityEngine.Random.Range(minYPos, maxYPos);

                    objectPos = new Vector2(xPos, yPos);
                }
            }

            switch (randomNum)
            {
                case 0:
                    temp = Instantiate(plasticTrashCanPrefab, objectPos, Quaternion.identity);

                    if (objectPos.y > prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }

                    else if (objectPos.y < prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;

                case 1:
                    temp = Instantiate(cylinderPrefab, objectPos, Quaternion.identity);

                    if (objectPos.y > prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }

                    else if (objectPos.y < prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;

                case 2:
                    temp = Instantiate(televisionPrefab, objectPos, Quaternion.Euler(0, 0, 0));

                    if (objectPos.y > prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }

                    else if (objectPos.y < prevObjectPos.y)
                    {
                        temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
            }

            prevObjectPos = objectPos;
        }

        // Like the slot machine loop, this starts from the last random prop's position.
        for (int i2 = 0; i2 < tntBoxNumber; i2++)
        {
            xPos = UnityEngine.Random.Range(minXPos, maxXPos);
            yPos = UnityEngine.Random.Range(minYPos, maxYPos);

            objectPos = new Vector2(xPos, yPos);

            // Without the outer if, this gives the same result as the other routines: it runs zero
            // times when the first roll is already far enough away.
            while ((Vector2.Distance(prevObjectPos, objectPos)) < minDistanceBetweenObjects)
            {
                xPos = UnityEngine.Random.Range(minXPos, maxXPos);
                yPos = UnityEngine.Random.Range(minYPos, maxYPos);

                objectPos = new Vector2(xPos, yPos);
            }

            temp = Instantiate(tntBoxPrefab, objectPos, Quaternion.identity);

            if (objectPos.y > prevObjectPos.y)
            {
                temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
            }

            else if (objectPos.y < prevObjectPos.y)
            {
                temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = temp.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
            }

            prevObjectPos = objectPos;
        }
    }
    /// <summary>
    /// Serializable so the per-world sky, background and road sprites can be edited in the
    /// Inspector as elements of worldSprites.
    /// </summary>
    [Serializable]
    public struct WorldSprites
    {
        public Sprite sky;
        public Sprite bg;
        public Sprite road;
    }
}
