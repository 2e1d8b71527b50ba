using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZennoRia.Modules.OnScale.Structures
{
    /// <summary>
    /// JSON form of the records exchanged with the OnScale console, and the wrappers in which
    /// the console returns lists.
    /// </summary>
    public static class OnScaleCloudAPI
    {
        public static string ToJSON(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T FromJSON<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public class JobDetailsListWrapper
        {
            public List<JobDetails> jobDetailsList;
        }

        public class FileListWrapper
        {
            public List<CloudFile> fileList;
        }

        public class AccountDetailsWrapper
        {
            public List<AccountDetails> accountDetailsList;
        }
    }
}
