/*
 * Data-annotated audience record keyed by a ClientId of at most 32 characters, with a required
 * secret and display name.
 */
using System.ComponentModel.DataAnnotations;

namespace UAWebAuthorizationService.Entities
{
    public class Audience
    {
        [Key]
        [MaxLength(32)]
        public string ClientId { get; set; }

        [Required]
        [MaxLength(80)]
        public string Base64Secret { get; set; }

        [Required]
        [MaxLength(100)]
        public string Name { get; set; }
    }
}
