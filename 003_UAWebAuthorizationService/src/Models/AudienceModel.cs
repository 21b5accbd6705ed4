/*
 * Holds an audience name, which is required and at most 100 characters long.
 */
using System.ComponentModel.DataAnnotations;

namespace UAWebAuthorizationService.Models
{
    public class AudienceModel
    {
        [Required]
        [MaxLength(100)]
        public string Name { get; set; }
    }
}
