// Stand-in for the VoxelBusters asset store utility: Manager only names its namespace.
namespace VoxelBusters.AssetStoreProductUtility
{
}
