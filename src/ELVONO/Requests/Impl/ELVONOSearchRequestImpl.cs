/*
 * Builds an IFIZZSearchRequest from its JSON, reading nothing beyond what the inherited Init
 * reads.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOSearchRequestImpl : ELVONORequestImpl, IFIZZSearchRequest
    {
        public static ELVONOSearchRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOSearchRequestImpl();
            request.Init(dict);
            return request;
        }
    }
}
