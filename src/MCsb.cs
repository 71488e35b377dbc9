
/*
 * Plain data holder: integers g and s and doubles gt and st.
 */
namespace mivitia.VeldeTor {
	public class MCsb{
		
		public int g;
		public double gt;
		public int s;
		public double st;
	}
}
