/// <summary>
/// Contract for layers that are refreshed with a depth value.
/// </summary>
public interface FRenderableLayerInterface {
	void Update(int depth);
}
