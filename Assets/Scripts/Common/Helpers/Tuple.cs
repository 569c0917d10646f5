/*
 * Mutable tuples where each wider tuple inherits from the narrower one, so a Tuple<A,B,C> can be
 * passed where a Tuple<A,B> is expected.
 */
using System;

namespace  Assets.Scripts.Common.Helpers{
	public class Tuple<T>
    {
	    public T First { get; set; }
    }
 
    public class Tuple<T1, T2> : Tuple<T1>
    {
	    public T2 Second { get; set; }
    }
	
    public class Tuple<T1, T2, T3> : Tuple<T1, T2>
    {
	    
	    public T3 Third { get; set; }
    }
	
    public class Tuple<T1, T2, T3, T4> : Tuple<T1, T2, T3>
    {
	   
	    public T4 Fourth { get; set; }
    }

}
