using UnityEngine;
using System.Collections;

public class CompareSorter : System.Collections.IComparer
{
    public int Compare(System.Object x, System.Object y)
    {
		Transform xt = (Transform)x;
		Transform yt = (Transform)y;
		
		// The name must be "wp" followed by digits. For example, "wp12" sorts as 12, so "wp2"
		// comes before "wp10".
		int x_index = int.Parse(xt.name.Substring(2, xt.name.Length - 2));
		int y_index = int.Parse(yt.name.Substring(2, yt.name.Length - 2));
		
		// Equal indices return 0, so an item compared with itself or a duplicate sorts as equal.
		if(x_index < y_index)
			return -1;
		
		return x_index == y_index ? 0 : 1;
    }
}
