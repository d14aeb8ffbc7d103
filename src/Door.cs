/*
 * On start, caches its Animator and the hashed Open trigger and registers with GameManager; Open
 * fires that trigger and plays the door sound.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    private Animator anim;
    private int openParameterID;

    private void Start()
    {
        anim = GetComponent<Animator>();
        openParameterID = Animator.StringToHash("Open");
        GameManager.RegisterDoor(this);
    }

    public void Open()
    {
        anim.SetTrigger(openParameterID);
        AudioManager.PlayDoorOpenAudio();
    }
}
