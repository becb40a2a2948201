using UnityEngine;

namespace NodeCanvas.DialogueTrees
{
    ///Use this interface for Dialogue Actors RATHER than implementing the DialogueActor class directly
    public interface IDialogueActor
    {
        /// <summary>
        /// name and transform match members every Unity Component already has, so a MonoBehaviour
        /// gets them for free.
        /// </summary>
        string name { get; }
        Texture2D portrait { get; }
        Sprite portraitSprite { get; }
        Color dialogueColor { get; }
        Vector3 dialoguePosition { get; }
        Transform transform { get; }
    }

    ///Use this interface ONLY if you want to have full control over messages. Implementing IStatement allows further access to should continue etc
    public interface IStatement
    {
        /// <summary>
        /// meta is an extra string carried with the text and audio.
        /// </summary>
        string text { get; }
        AudioClip audio { get; }
        string meta { get; }
    }
}
