/*
 * A serializable holder for the sentence list that DialogueManager queues and shows in order.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    [TextArea(3, 10)]

    public string[] sentences;
}
