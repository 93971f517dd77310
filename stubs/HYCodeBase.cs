// Stand-in for the maker's HYCodeBase library, which no registry serves: of its ORM only the base
// class of the entities is used, and only through its parameterless constructor.
namespace HYCodeBase.SqlUtility.ORMSuit
{
    public class BaseEntity
    {
    }
}
