/*
 * Declares SDK enums with no named members; values reach them only through casts, and default
 * gives 0.
 */
namespace milevex5cli {
    public enum V5CODE_tag {
    };

    public enum V5ErrorCode_tag {
    };

    public enum V5Component_tag {
    };

    public enum V5ConferenceFeatureIndex {
    };

    public enum V5DesktopShareFeatureIndex {
    };

    public enum V5CameraDeviceFeatureIndex {
    };
}
