global using Hosting = CrtImplementationDetails;
global using HandleHolder = CrtImplementationDetails.NativeHandleBlock;
global using ListHandle = StringList;
global using __enative_startup_state = CrtImplementationDetails.__enative_startup_state;
