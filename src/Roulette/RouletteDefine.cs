/*
 * Data holders for roulette events. Each RouletteData has eight item slots, and a
 * RouletteEventData holds an event type with two probability values.
 */
namespace Roulette
{
	public class RouletteData
	{
		public eType type;
		public ItemUnitEx[] items;

        /// <summary>
        /// True only when all eight slots hold an item that reports itself valid, so after Clear it
        /// is false.
        /// </summary>
        public bool isValid
        {
            get
            {
                foreach ( var item in items )
                    if ( item == null || item.isValid == false )
                        return false;

                return true;
            }
        }

		public RouletteData( eType type )
		{
			this.type = type;
			items = new ItemUnitEx[8];
		}

		public void Clear()
		{
			for ( int i = 0 ; i < items.Length ; i++ )
				items[ i ] = null;
		}
	}

	public class RouletteEventData
	{
		public eEventType eventType;
		public float[] addProbEventValue;
		/// <summary>
		/// Starts as event type NONE with both added-probability values at zero.
		/// </summary>
		public RouletteEventData() 
		{
			eventType = eEventType.NONE;
			addProbEventValue = new float[ 2 ];
			for ( int i = 0 ; i < 2 ; i++ )
			{
				addProbEventValue[ i ] = 0.0f;
			}
		}
	}
}
