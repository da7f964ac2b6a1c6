/*
 * Wraps the JSON for a room action as an IFIZZActionRequest; reading the dictionary is left to the
 * inherited Init.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOActionRequestImpl : ELVONORequestImpl, IFIZZActionRequest
    {
        public static ELVONOActionRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOActionRequestImpl();
            request.Init(dict);
            return request;
        }
    }
}
