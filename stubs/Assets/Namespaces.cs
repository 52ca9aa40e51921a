// Stand-in: empty declarations of the imported but unused namespaces of third-party assets
// (Nice Vibrations, MoreMountains tools, DigitalRuby, a footstep system) and of UnityEngine.Audio,
// so their using directives compile.
namespace MoreMountains.NiceVibrations { }
namespace MoreMountains.Tools { }
namespace DigitalRubyShared { }
namespace FootStepSystem { }
namespace UnityEngine.Audio { }
