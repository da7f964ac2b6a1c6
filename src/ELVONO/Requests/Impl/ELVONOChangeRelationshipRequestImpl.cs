/*
 * Builds an IFIZZChangeRelationshipRequest from its JSON; the class reads no keys of its own, so
 * Create relies on the inherited Init alone.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOChangeRelationshipRequestImpl : ELVONORequestImpl, IFIZZChangeRelationshipRequest
    {
        public static ELVONOChangeRelationshipRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOChangeRelationshipRequestImpl();
            request.Init(dict);
            return request;
        }
    }
}
