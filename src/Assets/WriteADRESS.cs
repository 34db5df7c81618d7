/*
 * Drives an on-screen panel for dialing a seven-symbol gate address, with letter keys a–z mapped
 * to symbols 1–26. While the panel is active it holds PLmove.NOworldACTION true. Each accepted
 * symbol is written into GATE.Adress and shown in a KeyArray slot, and that symbol's Keyboard key
 * is hidden. Jump with all seven positions filled calls GATE.TurnOn and closes the panel; Cancel,
 * or Backspace on an empty address, closes it without dialing.
 */
using UnityEngine;

public class WriteADRESS : MonoBehaviour
{

    /// <summary>
    /// Count of filled positions, 0–7; position p is stored in GATE.Adress[p] and shown in KeyArray
    /// child p + 1.
    /// </summary>
    public int CursorPosition;
    public Transform KeyArray;
    public Transform Keyboard;

    void Start()
    {
        CursorPosition =0;
        GATE.ResetAdress();
    }

    void Update()
    {
        // On the first frame after OnInteractButton enables the panel, world actions are still
        // allowed, so the else below blocks them and turns the gate off; key handling starts on
        // the next frame.
        if (PLmove.NOworldACTION)
        {
            if (Input.GetKeyDown("a")){PressedKey(1);}
            else if (Input.GetKeyDown("b")){PressedKey(2);}
            else if (Input.GetKeyDown("c")){PressedKey(3);}
            else if (Input.GetKeyDown("d")){PressedKey(4);}
            else if (Input.GetKeyDown("e")){PressedKey(5);}
            else if (Input.GetKeyDown("f")){PressedKey(6);}
            else if (Input.GetKeyDown("g")){PressedKey(7);}
            else if (Input.GetKeyDown("h")){PressedKey(8);}
            else if (Input.GetKeyDown("i")){PressedKey(9);}
            else if (Input.GetKeyDown("j")){PressedKey(10);}
            else if (Input.GetKeyDown("k")){PressedKey(11);}
            else if (Input.GetKeyDown("l")){PressedKey(12);}
            else if (Input.GetKeyDown("m")){PressedKey(13);}
            else if (Input.GetKeyDown("n")){PressedKey(14);}
            else if (Input.GetKeyDown("o")){PressedKey(15);}
            else if (Input.GetKeyDown("p")){PressedKey(16);}
            else if (Input.GetKeyDown("q")){PressedKey(17);}
            else if (Input.GetKeyDown("r")){PressedKey(18);}
            else if (Input.GetKeyDown("s")){PressedKey(19);}
            else if (Input.GetKeyDown("t")){PressedKey(20);}
            else if (Input.GetKeyDown("u")){PressedKey(21);}
            else if (Input.GetKeyDown("v")){PressedKey(22);}
            else if (Input.GetKeyDown("w")){PressedKey(23);}
            else if (Input.GetKeyDown("x")){PressedKey(24);}
            else if (Input.GetKeyDown("y")){PressedKey(25);}
            else if (Input.GetKeyDown("z")){PressedKey(26);}
            else if (Input.GetButtonDown("BackSp")){PressedKey(0);}
            else if (Input.GetButtonDown("Jump")){PressedKey(100);}
            else if (Input.GetButtonDown("Cancel"))
            {
                //Dispose all
                for (int i = 7; i >0; i--)
                { Transform slot = KeyArray.GetChild(i);
                    // Walks slots 7 down to 1, showing each used symbol's key again and clearing
                    // the slot so the next entry starts blank.
                    Keyboard.GetChild(slot.GetComponent<KeyShow>().Key).gameObject.SetActive(true);
                    slot.GetComponent<KeyShow>().Key = 0;
                }
                CursorPosition = 0;
                GATE.ResetAdress();
                PLmove.NOworldACTION = false;
                transform.gameObject.SetActive(false);
            }
        }
        else
        {
            PLmove.NOworldACTION = true;
            GATE.TurnOff();
        }
    }

    public void PressedKey(int Key)
    {
        if (Key!=0 && CursorPosition>=0 && CursorPosition <= 6 && Key!=100)
        {
            // A hidden key means that symbol is already in the address, so each symbol can appear
            // at most once. For example, typing a then c gives Adress[0] = 1, Adress[1] = 3 and
            // CursorPosition 2.
            if (Keyboard.GetChild(Key).gameObject.activeSelf)
            {
                Keyboard.GetChild(Key).gameObject.SetActive(false);
                KeyArray.GetChild(CursorPosition + 1).GetComponent<KeyShow>().Key = Key;
                GATE.Adress[CursorPosition] = Key;
                CursorPosition += 1;
            }
        }
        else if (Key==0 && CursorPosition > 0)
        {
            // The last filled position is CursorPosition - 1, whose slot is child CursorPosition.
            // That slot is cleared before the decrement, and then Adress at the new cursor is
            // marked -1.
            Transform slot = KeyArray.GetChild(CursorPosition);
            Keyboard.GetChild(slot.GetComponent<KeyShow>().Key).gameObject.SetActive(true);
            slot.GetComponent<KeyShow>().Key = Key;
            CursorPosition -= 1;
            GATE.Adress[CursorPosition] = -1;


        }
        else if (Key == 0 && CursorPosition == 0)
        {
                PLmove.NOworldACTION = false;
                transform.gameObject.SetActive(false);
        }

        // Reached only by Jump with seven symbols entered; with fewer, Jump matches no branch and
        // is ignored. Unlike Cancel, this path does not reset GATE.Adress, so the dialed address
        // is still there when TurnOn runs and after the panel closes.
        if (Key == 100 && CursorPosition > 6)
        {
            GATE.TurnOn();
            for (int i = 7; i > 0; i--)
            {
                Transform slot = KeyArray.GetChild(i);
                Keyboard.GetChild(slot.GetComponent<KeyShow>().Key).gameObject.SetActive(true);
                slot.GetComponent<KeyShow>().Key = 0;
            }
            CursorPosition = 0;

            PLmove.NOworldACTION = false;
            transform.gameObject.SetActive(false);
        }
    }

    
    public void OnInteractButton()
    {
        // Only activates the panel; Update then blocks world actions on its next frame.
        transform.gameObject.SetActive(true);
    }

}
