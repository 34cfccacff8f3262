



/*
 * Holds a club emblem as four byte part IDs plus a win count and a stadium ID. emblemKey packs the
 * part IDs into one int through Utility, and its setter unpacks a key back into them.
 */
namespace Club 
{
	public class Emblem
	{
		public byte iconID;
		public byte designID;
		public byte designColorID;
		public byte skinID;
		public int winCount;
        public int stadiumID;

		public Emblem()
		{

		}

		public int emblemKey { get { return MakeEmblemKey(); } set { MakeEmblemIDs(value); } } 
        /// <summary>
        /// Only a positive stadiumID counts as a stadium.
        /// </summary>
        public bool isStadium { get { return 0 < stadiumID  ? true : false; } }

		public int MakeEmblemKey()
		{
		    return Utility.MakeEmblemKey(iconID, designID, designColorID, skinID);
		}

		public void MakeEmblemIDs(int key)
		{
		    Utility.MakeEmblemIDs(key, out iconID, out designID, out designColorID, out skinID);
		}
		
		public void Reset()
		{
			iconID = 0;
			designColorID = 0;
			designID = 0;
		}
	}
}
