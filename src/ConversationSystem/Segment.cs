using System;
using System.Collections.Generic;
using System.Linq;

namespace ConversationSystem
{
    /// <summary>
    /// Segments are the parts of a Conversation that categorize their dialogue.
    /// They are either:
    ///     branches, which have no branches other than the end of the segment and are the default type
    ///     forks, which have the segment name prefixed with an X immediately after the segment character
    /// A branch is named either the default segment character (and it may not be the only option)
    /// A fork is named with a segment character followed by an 'X' immediately after. The rest of the 
    /// name can be anything
    /// </summary>
    public class Segment
    {
        public string name;
        public typeVar type;
        public string next;
        public List<SpeechLine> dialogue;
        public Choice[] choices;

        public Segment(string input)
        {
            // Empty input leaves name, next, dialogue and choices null, and type keeps its default
            // of branch.
            if (input.Length== 0)
            {
                return;
            }

            // Lines are split on '\n' only, so a trailing '\r' from Windows line endings stays on
            // each line, including the name.
            string[] segmentList = input.Split('\n'); //Each element of the array is a new line

            if(input[0]=='^') //the #string is a newly defined segment, otherwise it is the default not defined "segment"
            {
                // The name keeps its leading '^', so it is also the key other segments must use to
                // refer to it.
                name = segmentList[0]; //the first element of a defined segment #string could be splip as well, but it probably isn't and it's a pain


                // A defined segment's first line must have at least two characters, or this index
                // throws.
                if (name[1]=='X') //a fork is defined with an X after the segment symbol immediately, without a space
                {
                    ProcessFork(segmentList);
                }
                else //assume that the path is a branch
                {
                    ProcessBranch(segmentList);
                }
            }
            else //this path is not a new segment: the opening of a split conversation, or the whole of a linear one
            {
                // A last line that names a segment leads on to it; otherwise next is set before
                // ProcessBranch so its null check keeps "End" instead of taking the last line.
                name = null;
                next = segmentList[segmentList.Length - 1].StartsWith("^") ? null : "End";
                ProcessBranch(segmentList);
            }
        }

        private void ProcessFork(string[] segmentList)
        {
            type = typeVar.fork;
            // One choice per line after the name line, e.g. 4 lines give 3 choices.
            choices = new Choice[segmentList.Length-1]; //there will one choice for each element of the dialogue

            for (int i = 1; i < segmentList.Length; i++) //ALL choices are preceded by a `, so the first element is just ^<name>`
            {
                //splits on ':', so the first part will be the dialogue to display and the second the branch to go to
                string[] choice = segmentList[i].Split(new char[] { ':' });

                // Each choice line needs a ':' or choice[1] throws; text after a second ':' is
                // dropped, e.g. "Go:^A:x" targets "^A".
                choices[i - 1] = new Choice(choice[0], choice[1]);
            }
        }

        private void ProcessBranch(string[] segmentList)
        {
            type = typeVar.branch;
            //the branch MIGHT not be defined; it's acceptable to just end a segment at the end of the last line or where you have to
            //this cycles through each , the first may or may not be the name, the last is specified

            if (next == null)
            {
                // e.g. lines "^Intro", "Hi", "Bye", "^Next" give next "^Next" and dialogue "Hi",
                // "Bye".
                next = segmentList[segmentList.Length - 1];
            }

            dialogue = new List<SpeechLine>();

            //cycle through the remain
            for (int i = 1; i < segmentList.Length-1; i++) // line 0 could be the name or line 1 a segment pointer and would be meaningless
            {
                dialogue.Add(new SpeechLine(segmentList[i]));//create the SpeechLine scrip from the string
             }
        }

        /// <summary>
        /// branch is the first value, so an unset type reads as branch.
        /// </summary>
        public enum typeVar
        {
            branch,
            fork
        }
    }
}
