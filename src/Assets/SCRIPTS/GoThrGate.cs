/*
 * When the player enters the trigger, it starts PLmove's transition timer and plays a sound. Once
 * the timer reaches 1, Update runs a single time, guarded by Sended, and turns the dialed
 * GATE.Adress into the next level. An address equal to BaalAdress, or to one fixed sequence, is
 * zeroed and sets SPAWNER.ToBase to -1 or 1. Each of the seven slots then feeds one setting: the
 * ground, the player condition and five SPAWNER keys. The address is then cleared and the gate
 * shut.
 */
using UnityEngine;

public class GoThrGate : MonoBehaviour
{
    private bool Sended;
    public AudioSource GoThrSound;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PLmove.TransitionTimer = 0;
            GoThrSound.Play();
            // Clearing Sended lets each new entry run the level change again.
            Sended = false;
        }
    }
    void Start()
    {
        Sended = false;
    }

    void Update()
    {
        if(PLmove.TransitionTimer >= 1 && Sended == false)
        {
            Sended = true;
            GATE.GotBaalSymHere = false;
            if (
                GATE.Adress[0] == GATE.BaalAdress[0] &&
                GATE.Adress[1] == GATE.BaalAdress[1] &&
                GATE.Adress[2] == GATE.BaalAdress[2] &&
                GATE.Adress[3] == GATE.BaalAdress[3] &&
                GATE.Adress[4] == GATE.BaalAdress[4] &&
                GATE.Adress[5] == GATE.BaalAdress[5] &&
                GATE.Adress[6] == GATE.BaalAdress[6] 
                )
            {
                for (int i = 0; i < 7; i++)
                {
                    GATE.Adress[i] = 0;
                }
                SPAWNER.ToBase = -1;
            }
            else if (
                GATE.Adress[0] == 20 &&
                GATE.Adress[1] == 15 &&
                GATE.Adress[2] == 2 &&
                GATE.Adress[3] == 1 &&
                GATE.Adress[4] == 19 &&
                GATE.Adress[5] == 5 &&
                GATE.Adress[6] == 24
                )
            {
                for (int i = 0; i < 7; i++)
                {
                    GATE.Adress[i] = 0;
                }
                SPAWNER.ToBase = 1;
            }
            // Slots never dialed still hold -1 from ResetAdress, and they are passed on as -1.
            ChangeGround.GroundInfo = GATE.Adress[0];
            ChangeGround.SetGround = true;
            // A zero condition, as left by either special address, is replaced by 13 before it
            // reaches PLmove.
            if (GATE.Adress[1] == 0)
            {
                GATE.Adress[1] = 13;
            }
            PLmove.ContitionNOW = GATE.Adress[1];
            PLmove.ConditionCallFromGoTHRgate = true;
            SPAWNER.KEYnumber = GATE.Adress[2];
            SPAWNER.LevelOfGoauldPowerKEY = GATE.Adress[3];
            SPAWNER.ChestGoodsKEY = GATE.Adress[4];
            SPAWNER.NPCspawnChanceKEY = GATE.Adress[5];
            SPAWNER.SlimeSpawnerTimerKEY = GATE.Adress[6];
            SPAWNER.ResetFill();
            // The address is cleared only after every slot has been copied out.
            GATE.ResetAdress();
            GATE.TurnOff();
        }
    }
}
