/*
 * Data holder for a list of results with a status string; both property names are lower case.
 */
using System;
using System.Collections.Generic;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class GglResponseModel
    {
        public GglResponseModel()
        {
        }

        public List<ResultModel> results { get; set; }
        public String status { get; set; }
    }
}
