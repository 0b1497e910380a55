/*
 * Spine enums for texture filtering and wrapping, attachment kinds, blend modes and pixel formats;
 * members number from 0 in listed order.
 */
namespace Spine {
	public enum TextureFilter {
		Nearest, Linear, MipMap, MipMapNearestNearest, MipMapLinearNearest, MipMapNearestLinear, MipMapLinearLinear
	}
	public enum TextureWrap {
		MirroredRepeat, ClampToEdge, Repeat
	}
	public enum AttachmentType {
		region, boundingbox, mesh, skinnedmesh
	}
	public enum BlendMode {
		normal, additive, multiply, screen
	}
	public enum Format { 
		Alpha, Intensity, LuminanceAlpha, RGB565, RGBA4444, RGB888, RGBA8888
	}
}
