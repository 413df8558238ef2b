// Namespaces of the author's other plug-ins that scripts import but take nothing from.
namespace NS_Framework_3_1 { }
namespace NS_Scheduler_1 { }
namespace NS_iMobile { }
namespace WorldFlip_v1f2 { }
namespace XMLparser_v1f2 { }
