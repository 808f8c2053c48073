// The native engine's namespaces that EmbrRequest.cs names in its using directives. The engine's classes are not
// here: their stand-ins live in stubs/NativeEngine and stubs/EngineManaged in the global namespace, where 011 and
// 022 also reach them, so these namespaces hold nothing.
namespace Thread_List { }
namespace DocumentCXM { }
namespace DocumentFCS { }
namespace SerializedData { }
namespace DVLDataManaged { }
namespace ReadMUEmbroidery { }
namespace PmuEmb { }
namespace FocusColours { }
namespace BasicCommon { }
namespace IconManager { }
namespace FigureIcon { }
namespace ImageWrapper { }
namespace EmbDevice { }
namespace FocusDevice { }
namespace EmbroideryManaged { }
namespace M3Family { }
namespace M3ThreadTable { }
namespace DataCxmManaged { }
namespace DataPmuManaged { }
namespace DataLmuManaged { }
namespace DataFcsManaged { }
namespace Pipe_Lmu_Embroidery { }
