public struct _stRecommenderInfo
{
}
