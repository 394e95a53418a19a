/*
 * Keeps the wandering unit characters on screen in step with the letters the player owns. Awake
 * maps 'A'..'Z' to sprites, then hides and queues every child of alphabetCharactersParentTransform
 * as a MainUnit. It then calls Add for each owned letter. Add takes units from that queue, Remove
 * takes them out of the active list, and GetCharacter looks one up by letter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainUnitManager : MonoBehaviour
{
    public Transform                    alphabetCharactersParentTransform;

    [SerializeField]
    private List<Sprite>                spriteList;

    /// <summary>
    /// Built in Awake with 'A'..'Z' at spriteList indices 0..25, so spriteList needs at least 26
    /// entries; any other letter makes the lookup in Add throw.
    /// </summary>
    private Dictionary<char, Sprite>    spriteDictionary;

    private Queue<MainUnit>             characterMainUnitQueue;
    private List<MainUnit>              characterMainUnitList;

    private void Awake()
    {
        characterMainUnitQueue = new Queue<MainUnit>();
        characterMainUnitList = new List<MainUnit>();
        spriteDictionary = new Dictionary<char, Sprite>();

        spriteDictionary.Add('A', spriteList[0]);
        spriteDictionary.Add('B', spriteList[1]);
        spriteDictionary.Add('C', spriteList[2]);
        spriteDictionary.Add('D', spriteList[3]);
        spriteDictionary.Add('E', spriteList[4]);
        spriteDictionary.Add('F', spriteList[5]);
        spriteDictionary.Add('G', spriteList[6]);
        spriteDictionary.Add('H', spriteList[7]);
        spriteDictionary.Add('I', spriteList[8]);
        spriteDictionary.Add('J', spriteList[9]);
        spriteDictionary.Add('K', spriteList[10]);
        spriteDictionary.Add('L', spriteList[11]);
        spriteDictionary.Add('M', spriteList[12]);
        spriteDictionary.Add('N', spriteList[13]);
        spriteDictionary.Add('O', spriteList[14]);
        spriteDictionary.Add('P', spriteList[15]);
        spriteDictionary.Add('Q', spriteList[16]);
        spriteDictionary.Add('R', spriteList[17]);
        spriteDictionary.Add('S', spriteList[18]);
        spriteDictionary.Add('T', spriteList[19]);
        spriteDictionary.Add('U', spriteList[20]);
        spriteDictionary.Add('V', spriteList[21]);
        spriteDictionary.Add('W', spriteList[22]);
        spriteDictionary.Add('X', spriteList[23]);
        spriteDictionary.Add('Y', spriteList[24]);
        spriteDictionary.Add('Z', spriteList[25]);

        for (int i = 0; i < alphabetCharactersParentTransform.childCount; i++)
        {
            Transform character = alphabetCharactersParentTransform.GetChild(i);
            character.gameObject.SetActive(false);
            characterMainUnitQueue.Enqueue(character.GetComponent<MainUnit>());
        }

        // 'A' + i walks 'A'..'Z', so i 2 gives 'C'; each owned letter gets one unit.
        for (int i = 0; i < 26; i++)
        {
            char alphabet = (char)((int)('A') + i);

            if (DataManager.Instance.alphabetHaveTable[alphabet])
            {
                Add(alphabet);
            }
        }
    }

    /// <summary>
    /// Returns null for a letter not marked owned. Otherwise it returns the first active unit with
    /// that letter, or null if none has been added.
    /// </summary>
    public MainUnit GetCharacter(char _letter)
    {
        if (!DataManager.Instance.alphabetHaveTable[_letter])
        {
            return null;
        }

        for (int i = 0; i < characterMainUnitList.Count; i++)
        {
            if (characterMainUnitList[i].letter.Equals(_letter))
                return characterMainUnitList[i];
        }

        return null;
    }

    /// <summary>
    /// Does nothing when the queue is empty, so owned letters beyond the number of children get no
    /// unit.
    /// </summary>
    public void Add(char _letter)
    {
        if (characterMainUnitQueue.Count <= 0)
        {
            return;
        }

        MainUnit obj = characterMainUnitQueue.Dequeue();
        obj.ownTransform.gameObject.SetActive(true);
        obj.ownSpriteObject.ownSpriteRenderer.sprite = spriteDictionary[_letter];
        // The spawn point is drawn with bounds x -5..5 and y -10..10, at z 0.
        obj.ownTransform.position = new Vector3(Util.GetRand(-5, 5), Util.GetRand(-10, 10));
        obj.Activate(_letter);

        characterMainUnitList.Add(obj);
    }

    /// <summary>
    /// Deactivates and drops only the first active unit with _letter. That unit is not put back
    /// into the queue, so later Add calls do not reuse it.
    /// </summary>
    public void Remove(char _letter)
    {
        List<MainUnit> list = new List<MainUnit>();

        for (int i = 0; i < characterMainUnitList.Count; i++)
        {
            if (_letter == characterMainUnitList[i].letter)
                list.Add(characterMainUnitList[i]);
        }

        if (list.Count <= 0)
        {
            return;
        }

        list[0].gameObject.SetActive(false);
        characterMainUnitList.Remove(list[0]);
    }
}
