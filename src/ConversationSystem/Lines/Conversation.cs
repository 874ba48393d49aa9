using UnityEngine;


namespace ConversationSystem.Lines
{
	//************************************************************
	// CLASS: Line
	//************************************************************
	public class Line
	{ // Implementation of dialgoue line

		public string line;
		public Line nextLine; // used when not player
		public Line[] playerNextLine; // used when player is next
		
		/// <summary>
		/// Leaving nextLine and playerNextLine null marks this line as the end.
		/// </summary>
		public Line(string s)
		{ // ends conversation
			line = s;
		}

		/// <summary>
		/// Non-player lines chain through nextLine.
		/// </summary>
		public Line(string s, Line next)
		{ // moves ahead one line
			line = s;
			nextLine = next;
		}

		// This constructor does not include a speaker, so it is a 
		// player dialog branch, and the string is entered as a new option for
		// due to the other line being displayed
		public Line(string s, Line[] next)
		{ // Creates a branch (user dialogue only!)
			// Each element of next is one player option.
			line = s;
			playerNextLine = next;
		}
	}

	//************************************************************
	// CLASS: Conversation
	//************************************************************
	public class Conversation
	{ // Implementation of Conversation

		private Line[] lines; // array containing lines in conversation

		public Conversation(Line[] lineInputs)
		{
			// The caller's array is stored by reference, so later changes to it show here.
			lines = lineInputs;
		}

	}

}
