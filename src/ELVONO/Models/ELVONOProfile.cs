/*
 * Personal profile fields that callers can only read, with protected setters for subclasses.
 * Updated and DateOfBirth stay raw strings, so any date parsing or format checking is up to the
 * reader.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;

namespace ELVONO.Models
{
    public abstract class ELVONOProfile : ELVONOObject
    {
        protected ELVONOProfile() { }

        public string ElvonoId { get; protected set; }
        public string Updated { get; protected set; }
        public string FirstName { get; protected set; }
        public string LastName { get; protected set; }
        public string Email { get; protected set; }
        public string Language { get; protected set; }
        public ELVONOUserGender Gender { get; protected set; }
        public string DateOfBirth { get; protected set; }
    };
}
