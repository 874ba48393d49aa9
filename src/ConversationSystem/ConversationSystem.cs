/*
 * Plain serializable dialogue data. A SpeechLine holds a speaker, text, an emotion number and an
 * optional audio file name, and a Choice pairs a label with the name of the segment it leads to.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ConversationSystem
{
    [Serializable]
    public class SpeechLine
    {
        public string speaker;
        public string text;
        public int emotion;
        public string audiofilename;

        public SpeechLine(int e, string s, string t)
        {
            emotion = e;
            speaker = s;
            text = t;
        }

        public SpeechLine(int e, string s, string t, string a)
        {
            emotion = e;
            speaker = s;
            text = t;
            audiofilename = a;
        }

        /// <summary>
        /// Text-only lines leave speaker and audiofilename null and emotion 0, so no voice clip is
        /// loaded for them.
        /// </summary>
        public SpeechLine(string t)
        {
            text = t;
        }
    }

    [Serializable]
    public class Choice
    {
        public string choice;
        public string next;

        public Choice(string c, string n)
        {
            choice = c;
            next = n;
        }
    }
}
