public class ListSoldierContentMane : ExtendsListContentMane
{
	// TODO(skeleton) issue 8
	public void AllUpdLVUP10100FromOption() { }
	public void seigen() { }
	public void myTimeUpdate(float[] time, float[] timeMax) { }
}
