namespace WebCamSaver
{
	/// <summary>
	/// Summary description for RandomCheckStack.
	/// </summary>
	public class RandomCheckStack
	{
		/// <summary>
		/// Ring buffer of the last stackSize values. A stackSize of 0 makes AddValue throw.
		/// </summary>
		private int[] intStack;
		private int stackSize;
		private int stackCursor;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="stackSize">size of the stack (list)</param>
		public RandomCheckStack(int stackSize)
		{
			intStack = new int[stackSize];
			
			//initialize all items in stack to -1
			for (int i = 0; i < stackSize; i++) {
				// -1 marks an empty slot. Stored values must be non-negative, or they would match
				// empty slots.
				intStack[i] = -1;
			}

			//init other needed values
			this.stackSize = stackSize;
			this.stackCursor = 0;
		}

		/// <summary>
		/// Add a value to the stack
		/// </summary>
		/// <param name="theValue">value to add</param>
		public void AddValue(int theValue) {
			intStack[stackCursor] = theValue;
			stackCursor++;
			// When it wraps, the oldest value is overwritten next. For size 3, the fourth add
			// replaces the first.
			if (stackCursor >= stackSize) {
				stackCursor = 0;
			}
		}

		/// <summary>
		/// Check if value is in the stack
		/// </summary>
		/// <param name="theValue">value to check for</param>
		/// <returns>true/false</returns>
		public bool CheckValue(int theValue) {
			bool returnValue = false;
			for (int i = 0; i < stackSize; i++) {
				if (theValue == intStack[i]) {
					returnValue = true;
					break;
				} 
			}
			return returnValue;
		}

		/// <summary>
		/// Check to see how many positions are left in the stack.
		/// </summary>
		/// <returns>number of positions left in the stack</returns>
		public int LeftInStack() {
			// Ranges from stackSize down to 1 and never reaches 0. For size 3 it reads 3, 2, 1,
			// then 3 again after the third add.
			return (stackSize - stackCursor);
		}

		/// <summary>
		/// Reset the stack.
		/// </summary>
		public void Reset() {
			stackCursor = 0;
			for (int i = 0; i < stackSize; i++) {
				intStack[i] = -1;
			}
		}


	}
}
