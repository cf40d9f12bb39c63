/*
 * Solves ax²+bx+c=0 with the stable form w=-(b+sign(b)√q)/2 and roots c/w and w/a; both roots are
 * NaN when q<0.
 */
using UnityEngine;

public class MathUtility 
{
	public static void SolveQuadratic(float a, float b, float c, out float x1, out float x2)  
	{  
		float q=b*b-4*a*c;  
		if (q < 0)  
		{  
			x1 = float.NaN;
			x2 = float.NaN;
		}
		else  
		{  
			float w = -0.5f * (b + Mathf.Sign(b) * Mathf.Sqrt(q));  

			x1 = c / w;  
			x2 = w / a;  
		}  
	} 
}
