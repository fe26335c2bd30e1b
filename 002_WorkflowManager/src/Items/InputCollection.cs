/*
 * A list of inputs that can look one up by IDSeq and can hand out temporary negative IDs for
 * unsaved inputs.
 */
using System.Collections.Generic;

namespace WorkflowManager.Items
{
    public class InputCollection:List<Input>
    {    
        /// <summary>
        /// Returns the first input with a matching ID, or null when there is none.
        /// </summary>
        public Input GetInputByID(int IDSeq) {
            foreach (Input inp in this)
                if (inp.IDSeq == IDSeq)
                    return inp;
            return null;
        }

        /// <summary>
        /// Returns one below the smallest ID present, never higher than -1; e.g. IDs 5, -1 and -3
        /// give -4, and an empty list gives -1.
        /// </summary>
        public int GetTempIDSeq()
        {
	        int min = 0;
	        foreach (Input input in this)
			    if (input.IDSeq < min)
			        min = input.IDSeq;
	        return min - 1;
        }
    }
}
