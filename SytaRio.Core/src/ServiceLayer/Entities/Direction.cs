/*
 * Data holder for a direction id and the list of its variants.
 */
using System;
using System.Collections.Generic;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class Direction
    {
        public Direction()
        {
        }

        public String DirectionId { get; set; }
        public List<DirectionVariant> DirectionVariants { get; set; }
    }
}
