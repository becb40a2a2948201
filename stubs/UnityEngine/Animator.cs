// Stand-in for UnityEngine.Animator and AnimationClip (Unity engine): remembers parameters and the last played state, animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized]
        Dictionary<string, bool> mBools = new Dictionary<string, bool>();

        public string currentState { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            currentState = stateName;
        }

        public void SetBool(string name, bool value)
        {
            mBools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool v;
            return mBools.TryGetValue(name, out v) && v;
        }
    }
}
