/*
 * Shows a Dialogue one sentence at a time. StartDialogue opens the panel through the IsOpen
 * animator flag, queues the sentences and shows the first one. Each later DisplayNextSentence call
 * shows the next sentence, and once the queue is empty the panel closes and the next scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public Text dialogueText;
    public Animator animator;

    private Queue<string> sentences; // queue = first in, first out

    // Start is called before the first frame update
    void Start()
    {
        // StartDialogue and DisplayNextSentence use this queue, so they work only after Start has
        // run.
        sentences = new Queue<string>();
    }

    public void StartDialogue(Dialogue dialogue)
    {
        animator.SetBool("IsOpen", true);

        sentences.Clear();

        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }

        DisplayNextSentence();

    }

    public void DisplayNextSentence()
    {
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        dialogueText.text = sentence;
    }

    void EndDialogue()
    {
        animator.SetBool("IsOpen", false);

        // Moves on in build order and wraps around: with 5 scenes, index 4 loads (4+1)%5 = 0.
        SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
    }
}
