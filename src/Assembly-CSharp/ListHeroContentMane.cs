public class ListHeroContentMane : ExtendsListContentMane
{
	// TODO(skeleton) issue 8
	public void AllUpdLVUP10100FromOption() { }
}
