/*
 * Builds an IFIZZFetchUserProfilesRequest from its JSON through Create and the inherited Init; the
 * class adds no members beyond that factory.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOFetchUserProfilesRequestImpl : ELVONORequestImpl, IFIZZFetchUserProfilesRequest
    {
        public static ELVONOFetchUserProfilesRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOFetchUserProfilesRequestImpl();
            request.Init(dict);
            return request;
        }
    }
}
