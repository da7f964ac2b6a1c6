/*
 * Builds an IFIZZDeleteRoomRequest from its JSON; with no keys of its own, Create relies on the
 * inherited Init alone.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Requests.Impl
{
    internal class ELVONODeleteRoomRequestImpl : ELVONORequestImpl, IFIZZDeleteRoomRequest
    {
        public static ELVONODeleteRoomRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONODeleteRoomRequestImpl();
            request.Init(dict);
            return request;
        }
    }
}
