// Stand-in for SimpleJSON: PlayerDataManager.cs imports the namespace and calls nothing of it.
namespace SimpleJSON
{
}
