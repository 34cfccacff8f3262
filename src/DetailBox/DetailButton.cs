/*
 * Holds a button type number; any value above zero counts as enabled.
 */
namespace DetailBox
{
	public class DetailButton
	{
		public int typeNo
		{
			get;
			private set;
		}

		public bool isEnable
		{
			get
			{
				return 0 < this.typeNo;
			}
		}

		public void SetTypeNo(int _typeNo)
		{
			this.typeNo = _typeNo;
		}
	}
}
