using System.Collections.Generic;


namespace ConversationSystem
{
     /// <summary>
    /// A conversation is a split of multiple branches, which are usually not followed in a linear
    /// fashion. Conversations are parsed with a particular pattern; refer to the Talk2Me accompanying 
    /// documentation for more information on that. You may also write a string formatted like so
    /// and generate a conversation from that string.
    /// </summary>
    public class Conversation 
    {
        public string name; //the name of the conversation; ALL conversations should be named
        public Segment[] segments; //the segments are the branches 
        public Dictionary<string, int> segmentDictionary = new Dictionary<string, int>();
        public bool splits; //if there are no splits, then the conversation is linear
       

        public Conversation(string input)
        {
            //the first line of the string always includes the conversation name
            name = input.Split('\n')[0].Trim();

            //split the string by the character that indicates a new subconversation is defined
            if (input.Contains("^"))
            {
                // Any '^' anywhere in the text, even inside dialogue, switches to split parsing.
                splits = true;

                //each element of segment is an independent split
                string[] segment = input.Split('`');

                // Every '`'-separated piece becomes a segment, including the first piece that
                // holds the conversation name.
                segments = new Segment[segment.Length];

                for (int i = 0; i < segment.Length; i++)
                {
                    segments[i] = new Segment(segment[i]);
                    // Segments without a name are not indexed; Dictionary.Add throws if two
                    // segments share a name.
                    if (segments[i].name != null)
                    {
                        segmentDictionary.Add(segments[i].name, i);
                    }
                }

                return;
            }
            //if there are no new splits, the conversation is linear
            splits = false;

            segments = new Segment[1];

            // With no '^' the whole text becomes one closing segment whose next is "End".
            segments[0] = new Segment(input);
        }

    }


}
