/*
 * Builds an IFIZZJoinRoomRequest from its JSON; Create constructs it and lets the inherited Init
 * read the dictionary.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOJoinRoomRequestImpl : ELVONORequestImpl, IFIZZJoinRoomRequest
    {
        public static ELVONOJoinRoomRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOJoinRoomRequestImpl();
            request.Init(dict);
            return request;
        }
    }
}
