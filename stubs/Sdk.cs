// Stand-ins for the types that the Google Mobile Ads and Pyro Particles pieces name and no file holds; nothing calls a member.
namespace GoogleMobileAds.Api {
	public class AdSize { }

	public class AdRequest { }
}

namespace DigitalRuby.PyroParticles {
	public class FireProjectileScript { }

	public class MeteorSwarmScript { }
}
