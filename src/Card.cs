using System;
using System.Collections.Generic;

/// <summary> Class that contains the data for a playing card. </summary>
public class Card
{
	#region Properties
	
	/// <summary> Unique identifier of this card. </summary>
	public int Id { get; private set; }

	/// <summary> Amount of air this card has. </summary>
	public int Air { get; private set; }

	/// <summary> Amount of roll this card has. </summary>
	public int Roll { get; private set; }

	#endregion

	#region Functions

	/// <summary> Constructor. </summary>
	/// <param name="id"> Identifier for this card. </param>
	/// <param name="air"> Air value. </param>
	/// <param name="roll"> Roll value. </param>
	public Card(int id, int air, int roll)
	{
		Id = id;

		Air = air;
		Roll = roll;
	}

	/// <summary> Returns the air/roll of this card as a string. </summary>
	public override string ToString()
	{
		// Output is "air,roll", for example "2,0".
		return string.Format("{0},{1}", Air, Roll);
	}
	#endregion

	#region Nested classes

	/// <summary> Custom IComparer. Sorts the list by value, roll/air cards at the end. </summary>
	public class CardSorter : IComparer<Card>
	{	
		/// <summary> Compare function. </summary>
		/// <param name="x"> Card x. </param>
		/// <param name="y"> Card y. </param>
		public int Compare(Card x, Card y)
		{
			//Sort "bombs" last.
			if(x.Air > 0 && x.Roll > 0)
			{
				if(y.Air > 0 && y.Roll > 0)
				{
					return CompareDefault(x, y);
				}
				else 
				{
					return 1;
				}
			}
			else if (y.Air > 0 && y.Roll > 0)
			{
				return -1;
			}

			//Sort by type.
			return CompareDefault(x, y);
		}

		/// <summary> Compares the air/roll values of two cards. </summary>
		/// <param name="x"> Card x. </param>
		/// <param name="y"> Card y. </param>
		public static int CompareDefault(Card x, Card y, bool useID = true)
		{
			//Sort by type.
			if (x.Air != y.Air)
			{
				return x.Air.CompareTo(y.Air);
			}
			else if (x.Roll != y.Roll)
			{
				return x.Roll.CompareTo(y.Roll);
			}
			else if (useID == true)
			{
				//Else, compare id.
				return x.Id.CompareTo(y.Id);
			}

			return 0;
		}
	}
	#endregion
}
