/*
 * Four detection modes; the zero default is Automatic, while Unset is 3.
 */
namespace SoltaNor.Common.SpbClient.Data
{
    public enum DetectionType
    {
        Automatic,
        Manual,
        Combined,
        Unset
    }     
  

}
